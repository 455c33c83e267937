/*
 * Checks the UI layer: message boxes run their own callback and close, MainMessageBox switches
 * panels and calls buy, and forms open once and leave no live component after closing. A form that
 * closes and opens forms during its own update must not stop that frame. Other checks cover the
 * camera sway and its return to the start, the viewport rect, and the absence of NoDestory.
 * ClosingForm is the helper form for the update case.
 */
using UnityEngine;
using Xunit;

public class UiTests
{
    [Fact]
    public void MessageBoxesRunTheirCallbacksAndClose()
    {
        Player player = TestGame.Start();
        string called = "";
        // called collects "ok" then "okcancel", showing that each button ran only its own
        // callback.
        MessageManager.Instance.ShowMessageBox(args => called += "ok", args => called += "cancel", "hello");
        MessageFrom box = TestGame.Form<MessageFrom>("MessageFrom");
        Assert.Equal("hello", box.uILabel.text);
        player.Run("MessageFrom.OnStyleClick_OK");
        Assert.Equal("ok", called);
        Assert.Null(TestGame.Form<MessageFrom>("MessageFrom"));
        MessageManager.Instance.ShowMessageBox(args => called += "ok", args => called += "cancel", "again");
        player.Run("MessageFrom.OnClick_Cancel");
        Assert.Equal("okcancel", called);
        Assert.Null(TestGame.Form<MessageFrom>("MessageFrom"));

        MainMessageBox tips = TestGame.Main.tipsBox;
        tips.ShowTips("3/10", "0");
        // ShowTips with "0" as second argument shows the up panel and hides down.
        Assert.True(tips.up.activeSelf && !tips.down.activeSelf && tips.gameObject.activeSelf);
        tips.HideTips();
        Assert.False(tips.gameObject.activeSelf);
        tips.buy = () => called = "bought";
        // SureTips calls whatever delegate is stored in buy.
        tips.SureTips();
        Assert.Equal("bought", called);
    }

    [Fact]
    public void FormsOpenOnceAndAreRecycledAfterClosing()
    {
        Player player = TestGame.Start();
        player.Run("open AboutForm");
        AboutForm about = TestGame.Form<AboutForm>("AboutForm");
        player.Run("open AboutForm");
        Assert.Same(about, TestGame.Form<AboutForm>("AboutForm"));
        // Opening a form that is already open gives the same instance and no second copy.
        Assert.Equal(1, LiveCount<AboutForm>());

        player.Run("close AboutForm");
        Assert.Null(TestGame.Form<AboutForm>("AboutForm"));
        // After closing, no live AboutForm component remains.
        Assert.Equal(0, LiveCount<AboutForm>());
        player.Run("open PersonalInformationForm");
        Assert.NotNull(TestGame.Form<PersonalInformationForm>("PersonalInformationForm"));
        player.Run("close PersonalInformationForm");
        Assert.Null(TestGame.Form<PersonalInformationForm>("PersonalInformationForm"));

        // A form that closes and opens forms in its update leaves the frame running: the tap fires.
        player.Run("MainForm.StartGame");
        int balls = TestGame.Data.PaodanNum;
        // ClosingForm closes itself and opens AboutForm in its update, and the tap in that same
        // frame still spends a ball.
        GameEntry.uIManager.OpenUIForm("ClosingForm");
        player.Run("tap");
        Assert.Null(TestGame.Form<ClosingForm>("ClosingForm"));
        Assert.NotNull(TestGame.Form<AboutForm>("AboutForm"));
        Assert.Equal(balls - 1, TestGame.Data.PaodanNum);
    }

    /// <summary>
    /// Counts live components of the type through PlayerLoop.Components.
    /// </summary>
    private static int LiveCount<T>() => System.Linq.Enumerable.Count(PlayerLoop.Components(typeof(T)));

    [Fact]
    public void CameraSwaysAndReturnsToItsStartAndTheViewportFollowsItsCorners()
    {
        Player player = TestGame.Start();
        Transform camera = GameEntry.gameEntry.screenUnit.transform;
        player.Wait(5);
        // After 5 seconds the sway has moved the camera within 1.5–2.5 in y and -8.5 to -6.5 in z.
        Assert.InRange(camera.localPosition.y, 1.5f, 2.5f);
        Assert.InRange(camera.localPosition.z, -8.5f, -6.5f);
        TestGame.Data.isCameraMove = false;
        player.Wait(3);
        // With isCameraMove off, the camera goes back to startPos within 0.05.
        Assert.InRange((camera.localPosition - GameEntry.gameEntry.screenUnit.startPos).y, -0.05f, 0.05f);
        Assert.InRange((camera.localPosition - GameEntry.gameEntry.screenUnit.startPos).z, -0.05f, 0.05f);
        // The sway is stopped, not held back: only CameraMove starts it again.
        TestGame.Data.isCameraMove = true;
        player.Wait(2);
        Assert.InRange((camera.localPosition - GameEntry.gameEntry.screenUnit.startPos).y, -0.05f, 0.05f);

        Camera viewCamera = System.Linq.Enumerable.First(PlayerLoop.Components(typeof(UIViewport))).GetComponent<Camera>();
        // The viewport camera rect is 0.1, 0.1, 0.8, 0.8 with orthographicSize 0.8, compared to 3
        // decimal places.
        Assert.Equal(0.1f, viewCamera.rect.x, 3);
        Assert.Equal(0.1f, viewCamera.rect.y, 3);
        Assert.Equal(0.8f, viewCamera.rect.width, 3);
        Assert.Equal(0.8f, viewCamera.rect.height, 3);
        Assert.Equal(0.8f, viewCamera.orthographicSize, 3);

        Assert.Null(GameEntry.gameEntry.GetComponent<NoDestory>());
    }
}

/// <summary>A form that gives way to AboutForm on its first update.</summary>
public class ClosingForm : UIFormLogic
{
    /// <summary>
    /// Runs on each update while open; it closes itself first, so it never reaches a second update.
    /// </summary>
    protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        GameEntry.uIManager.CloseUIForm("ClosingForm");
        GameEntry.uIManager.OpenUIForm("AboutForm");
    }
}
