/*
 * Works the three shops in MainForm's grids: cannon skins, scenes and special bullets. Each item
 * either shows its requirement, opens a buy panel when Money covers the price, counts videos
 * toward an unlock, or equips itself when already owned. Skin and Scene turn a 1-based id into the
 * child index id - 1, so Skin(3) is the third child.
 */
using Xunit;

public class ShopTests
{
    private static SkinItem Skin(int id) => TestGame.Item<SkinItem>(TestGame.Main.skinGrid, id - 1);
    private static SceneItem Scene(int id) => TestGame.Item<SceneItem>(TestGame.Main.sceneGrid, id - 1);

    [Fact]
    public void CannonShopBuysWithDiamondsShowsRequirementsAndEquipsOwnedSkins()
    {
        Player player = TestGame.Start();
        // Owned items with no level to reach carry no lock mask.
        Assert.Equal(0, Scene(1).unlcok.fillAmount);
        // With no diamonds, skin 3 shows the requirement box with the lower panel (up hidden) and
        // "have/need" as 0/200.
        Skin(3).OnClickSelected();
        Assert.True(Skin(3).mainMessageBox.gameObject.activeSelf);
        Assert.False(Skin(3).mainMessageBox.up.activeSelf);
        Assert.Equal("0/200", Skin(3).mainMessageBox.tips2.text);

        // Diamonds earned in play: the shop is worked out again on the way back to the menu.
        player.Run("MainForm.StartGame");
        TestGame.Data.Money = 300;
        player.Run("MainForm.ReturnMain");
        Skin(3).OnClickSelected();
        // With 300 diamonds the buy panel shows the price of 200; confirming leaves 300 - 200 =
        // 100, clears the lock mask, equips skin 3 on guns[2] and shows the success text.
        Assert.Equal("200", Skin(3).WantBuyPanel.tips2.text);
        Skin(3).WantBuyPanel.SureTips();
        Assert.Equal(100, TestGame.Data.Money);
        Assert.Equal(0, Skin(3).unlcok.fillAmount);
        Assert.Equal(3, TestGame.Data.PaoSkin);
        Assert.Same(GameEntry.gameEntry.guns[2], GameEntry.gameEntry.gunControl);
        Assert.Equal(SkinItem.Success, TestGame.Main.tipsBox.tips1.text);

        Skin(1).OnClickSelected();
        Assert.Equal(1, TestGame.Data.PaoSkin);
        // Selecting an owned skin equips it and writes paoSkinId into SavedData.
        Assert.Equal(1, GameEntry.gameEntry.gameDataController.SavedData.paoSkinId);
    }

    [Fact]
    public void CannonVideoRewardCountsTheSelectedSkinDownAndUnlocksItAtZero()
    {
        Player player = TestGame.Start();
        TestGame.Data.Checkpoints = 4;
        player.Run("MainForm.ShowShop");
        // At checkpoint 4, skin 4 is unlockable by video and shows two videos left.
        Assert.Equal("X2", Skin(4).videoNumLB.text);
        // SkinItem#3 names child index 3, which is Skin(4); each click selects it and plays one
        // video.
        player.Run("SkinItem#3.OnClickSelected");
        Assert.Same(Skin(4), TestGame.Main.selectSkin);
        Assert.Equal(1, TestGame.Data.cannonVideoDic[4].playCount);
        Assert.Equal("X1", Skin(4).videoNumLB.text);
        player.Run("SkinItem#3.OnClickSelected");
        Assert.Equal(4, TestGame.Data.PaoSkin);
        // The second video equips skin 4 and sets its cannonState to 1.
        Assert.Equal(1, TestGame.Data.skins[4].cannonState);

        player.Run("video off");
        TestGame.Data.skins[4].cannonState = 2;
        Skin(4).OnClickSelected();
        // With video off, a skin in cannonState 2 shows the not-connected message, and OK closes
        // it.
        Assert.Equal(TextManage.NotConnected, TestGame.Form<MessageFrom>("MessageFrom").uILabel.text);
        player.Run("MessageFrom.OnStyleClick_OK");
        Assert.Null(TestGame.Form<MessageFrom>("MessageFrom"));
    }

    [Fact]
    public void SceneShopBuysUnlocksByVideoAndWaitsASecondBetweenClicks()
    {
        Player player = TestGame.Start();
        TestGame.Data.Money = 200;
        player.Run("MainForm.ShowShop");
        Scene(2).OnClickSelected();
        Scene(2).WantBuyPanel.SureTips();
        // Scene 2 costs 150: 200 - 150 = 50 and it is equipped.
        Assert.Equal(50, TestGame.Data.Money);
        Assert.Equal(2, TestGame.Data.SceneSkin);

        TestGame.Data.Checkpoints = 5;
        player.Run("MainForm.ShowShop");
        player.Run("SceneItem#2.OnClickSelected");
        Assert.Equal(1, TestGame.Data.sceneVideoDic[3].playCount);
        player.Run("SceneItem#2.OnClickSelected");
        // A second click within a second plays no video; playCount stays at 1.
        Assert.Equal(1, TestGame.Data.sceneVideoDic[3].playCount);
        player.Run("wait 1.1");
        player.Run("SceneItem#2.OnClickSelected");
        // After waiting 1.1 seconds the next click unlocks and equips scene 3.
        Assert.Equal(3, TestGame.Data.SceneSkin);
        Assert.Equal(1, TestGame.Data.scenes[3].isBuy);

        player.Run("wait 1.1");
        Scene(1).OnClickSelected();
        Assert.Equal(1, TestGame.Data.SceneSkin);
    }

    [Fact]
    public void BulletShopBuysUnlocksByVideoAndEquipsOwnedBullets()
    {
        Player player = TestGame.Start();
        SuperFireMenu menu = TestGame.Main.superFireMenu;
        SuperFireItem scatter = TestGame.Item<SuperFireItem>(menu.grid, 2);
        scatter.OnSelectClick();
        // Child index 2 is bullet 3; with no diamonds its requirement reads 0/100.
        Assert.Equal("0/100", scatter.mainMessageBox.tips2.text);

        TestGame.Data.Money = 150;
        // ShowShop is run after Money changes, so the item reads the new balance.
        player.Run("MainForm.ShowShop");
        scatter.OnSelectClick();
        scatter.WantBuyPanel.SureTips();
        Assert.Equal(50, TestGame.Data.Money);
        Assert.Equal(3, TestGame.Data.CurrentSuperFireId);
        Assert.Equal("zidan_3", TestGame.Main.specialicon.spriteName);
        // Buying bullet 3 leaves 150 - 100 = 50, equips it, changes the special icon and unselects
        // the first item.
        Assert.False(TestGame.Item<SuperFireItem>(menu.grid, 0).ImgSelected.gameObject.activeSelf);

        for (int i = 0; i < 3; i++)
            player.Run("SuperFireItem#1.OnSelectClick");
        Assert.Equal(2, TestGame.Data.CurrentSuperFireId);
        Assert.Equal(1, TestGame.Data.bullets[2].isBuy);
        Assert.Equal("zidan_2", TestGame.Main.specialicon.spriteName);

        player.Run("SuperFireItem#0.OnSelectClick");
        Assert.Equal(1, TestGame.Data.CurrentSuperFireId);
        Assert.Equal("zidan_1", TestGame.Main.specialicon.spriteName);
        // An owned bullet equips at once, and only its item shows as selected.
        Assert.True(TestGame.Item<SuperFireItem>(menu.grid, 0).ImgSelected.gameObject.activeSelf);
        Assert.False(TestGame.Item<SuperFireItem>(menu.grid, 1).ImgSelected.gameObject.activeSelf);
    }
}
