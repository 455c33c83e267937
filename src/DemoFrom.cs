/*
 * Switches a UI form between a level-selection view and an in-level view. Each Open method hides
 * the level buttons, shows the return button, activates the tray object and asks the GameControl
 * singleton to load a level. ReturnMain reverses those three visibility changes, clears the static
 * GunControl.CanFire flag and calls GameControl's PaoTuiHui. The two button objects are always set
 * to opposite states, so after any of these calls exactly one of them is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DemoFrom : UIFormLogic
{
    //返回按钮，以及两组选择按钮
    public GameObject levelBtn;
    public GameObject returnBtn;
    //托盘位置
    public Transform tuopanpos;



    //加载一关
    public void OpenOneLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        // All ten Open methods run these same steps, and each calls LoadLV with no argument, so
        // none of them passes which level was chosen.
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenTwoLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenThreeLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenFourLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenFiveLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenSixLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenSevenLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenEightLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenNineLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }



    //加载一关
    public void OpenTenLevel()
    {
        //显示返回按钮，隐藏退出按钮
        levelBtn.SetActive(false);
        returnBtn.SetActive(true);


        //显示托盘 并加载关卡
        tuopanpos.gameObject.SetActive(true);
        GameControl.Instance.LoadLV();

    }







    //返回主界面的方法
    public void ReturnMain()
    {
        //隐藏返回按钮，显示退出按钮
        levelBtn.SetActive(true);
        // These are the exact inverse of the Open methods' first steps, restoring the main-screen
        // buttons.
        returnBtn.SetActive(false);

        //隐藏托盘 并加载炮筒。并让子弹不可发射
        tuopanpos.gameObject.SetActive(false);
        // CanFire is accessed through the type, so it is shared state, and it is cleared before
        // PaoTuiHui runs.
        GunControl.CanFire = false;
        GameControl.Instance.PaoTuiHui();
    }






}
