using System.Collections;
using UnityEngine;

/// <summary>
/// 枪的控制类: fires balls from the pool at the gun; a ball goes back to the pool after a few seconds.
/// </summary>
public class GunControl : MonoBehaviour
{
    public static bool CanFire = false;
    public static bool isFireSpecial = false;

    public float ballLifeTime = 3f;

    public void Fire()
    {
        if (!CanFire || Singleton<GameData>.Instance.PaodanNum <= 0)
            return;
        Singleton<GameData>.Instance.PaodanNum--;
        GameEntry.gameEntry.paodanNum.text = Singleton<GameData>.Instance.PaodanNum.ToString();
        GameObject ball = Shoot("ball");
        GameEntry.gameEntry.gameEvent.SendEvent(GameEventType.Fire, ball);
    }

    /// <summary>
    /// One shot of the equipped special bullet; it uses no ball.
    /// </summary>
    public void FireEspecially()
    {
        isFireSpecial = false;
        SuperFireInfo info = Singleton<GameConfig>.Instance.SuperFireInfoDict[Singleton<GameData>.Instance.CurrentSuperFireId];
        Shoot(info.SuperFireType.ToString());
        Debuger.Log("special fire: {0}", info.Name);
    }

    private GameObject Shoot(string ballName)
    {
        GameObject ball = Singleton<ObjectPool>.Instance.Get(ballName, transform.position);
        StartCoroutine(GiveBack(ball));
        return ball;
    }

    private IEnumerator GiveBack(GameObject ball)
    {
        yield return new WaitForSeconds(ballLifeTime);
        Singleton<ObjectPool>.Instance.Recycle(ball);
    }
}
