using System;
using UnityEngine;
using Xunit;

// The shops (issue 6): hub, marbles, launchers, upgrades, item skins, gems and the free-gem refill.
public class ShopTests
{
    // From the title to the shop hub, then through one of its section buttons.
    static void Open(string section)
    {
        Tap("Title_Manager", "Scene_Shop");
        if (section != null) Tap("Shop_Manager", section);
    }

    // A button's method, then a second for it to play out (scene changes, sounds).
    static void Tap(string obj, string method) => Play.Press(obj, method, 1);

    static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    // 1. Marks on the affordable sections, back → title (each section button, and the back key
    // from each section: TitleTests).
    [Fact]
    public void HubMarksAffordableSectionsAndItsBackButtonLeadsToTheTitle()
    {
        Play.Start(("MyGem", "100"));
        Open(null);
        // Domino costs 0 (marbles, launchers), the first upgrade 100, 3 free gems; no skin costs 100.
        Assert.True(Play.Shown("MarbleMark") && Play.Shown("DeviceMark") && Play.Shown("UpGradeMark") && Play.Shown("GemMark"));
        Assert.False(Play.Shown("ItemMark"));
        Tap("Shop_Manager", "Back_Scene");
        Assert.Equal("Scene_Title", Engine.CurrentScene);
    }

    // 2. Pages, gem counter, select an owned marble, a locked one's price, buying, Domino by its link.
    [Fact]
    public void MarbleShopPagesSelectsAndBuys()
    {
        Play.Start(("MyGem", "1000"));
        Open("Scene_Shop_Marble");
        Assert.Equal("1000", Label("GemText"));
        Tap("Marble_List", "Right");
        Assert.Equal("2/6", Label("PageNum"));
        Assert.True(Play.Shown("Marble_Button_6") && !Play.Shown("Marble_Button_0"));
        Tap("Marble_List", "Left");
        Assert.Equal("1/6", Label("PageNum"));

        Tap("Marble_Button_3", "Set_On");                // Silver, locked: its price on the buy button
        Assert.Equal(Play.Word("#Shop_Ball_Title_4"), Label("Name"));
        Assert.Equal("800", Marble_List.Shared.m_Shop_Buy_Button.m_Price.text);
        Tap("Shop_Buy_Button", "Buy_Marble");
        Assert.Equal(("200", "True", "3"), (Play.Data("MyGem"), Play.Data("Marble_3_Buy"), Play.Data("Select_Marble")));
        Assert.Equal("200", Label("GemText"));
        Assert.True(Play.Shown("Marble_Sample_3") && !Play.Shown("Shop_Buy_Button"));

        Play.Lines.Clear();
        Tap("Marble_Button_0", "Set_On");                // the ball selected silently at the start
        Assert.Equal("0", Play.Data("Select_Marble"));
        Assert.True(Play.Shown("Marble_Sample_0") && !Play.Shown("Marble_Sample_3"));
        Assert.Single(Play.Lines.FindAll(l => l == "sound: eSE_Button"));

        Tap("Marble_Button_1", "Set_On");                // Domino: granted by opening its link
        Assert.Equal(Play.Word("#Shop_Ball_Domino"), Marble_List.Shared.m_Shop_Buy_Button.m_Price.text);
        Tap("Shop_Buy_Button", "Buy_Marble");
        Assert.Contains("dominomarble", Application.lastURL);
        Assert.Equal(("True", "1", "200"), (Play.Data("Marble_1_Buy"), Play.Data("Select_Marble"), Play.Data("MyGem")));
        Assert.Equal("+3", Label("BonusCount"));
    }

    // 3. The launcher shop: the same with "Device_n_Buy" and "Select_Device".
    [Fact]
    public void LauncherShopPagesSelectsAndBuys()
    {
        Play.Start(("MyGem", "3000"));
        Open("Scene_Shop_Device");
        Assert.Equal("3000", Label("GemText"));
        Tap("Device_List", "Right");
        Assert.Equal("2/6", Label("PageNum"));
        Tap("Device_List", "Left");

        Tap("Device_Button_2", "Set_On");
        Assert.Equal("3000", Device_List.Shared.m_Shop_Buy_Button.m_Price.text);
        Tap("Shop_Buy_Button", "Buy_Device");
        Assert.Equal(("0", "True", "2"), (Play.Data("MyGem"), Play.Data("Device_2_Buy"), Play.Data("Select_Device")));
        Assert.True(Play.Shown("Device_Sample_2") && !Play.Shown("Shop_Buy_Button"));

        Tap("Device_Button_0", "Set_On");
        Assert.Equal("0", Play.Data("Select_Device"));
        Tap("Device_Button_1", "Set_On");
        Tap("Shop_Buy_Button", "Buy_Device");
        Assert.Contains("dominomarble", Application.lastURL);
        Assert.Equal(("True", "1"), (Play.Data("Device_1_Buy"), Play.Data("Select_Device")));
    }

    static string Bar(int i) => UpGrade_Manager.Shared.m_UpGradeBarList[i].sprite2D.name;

    // 4. A selection shows its words, bars and next price; buying saves level + 1 and plays its effect.
    [Fact]
    public void UpgradeShopShowsLevelsAndBuysTheNext()
    {
        Play.Start(("MyGem", "300"), ("UpGrade_Fever_Appear", "2"));
        Open("Scene_UpGrade");
        Assert.Equal(Play.Word("#Shop_UpGrade_Title_1"), Label("Title"));
        Assert.Equal("100", Label("UpGrade_Price"));
        Tap("UpGrade_Manager", "Buy_UpGrade");
        Assert.Equal(("200", "1"), (Play.Data("MyGem"), Play.Data("UpGrade_MaxCount")));
        Assert.True(Play.Printed("sound: eSE_MiniGameBlockShow") && Play.Shown("UpGrade_Effect_1"));
        Assert.Equal(("UpGradeBar_Pop", "UpGradeBar_Push", "200"), (Bar(0), Bar(1), Label("UpGrade_Price")));

        Tap("UpGrade_Button_8", "Set_On");
        Assert.Equal(Play.Word("#Shop_UpGrade_Text_9"), Label("Text"));
        Assert.Equal(("UpGradeBar_Pop", "UpGradeBar_Push", "400"), (Bar(1), Bar(2), Label("UpGrade_Price")));
        Assert.True(Play.Shown("UpGrade_Icon_8") && !Play.Shown("UpGrade_Icon_0"));
    }

    // 5. Owned skins are selected, a locked one opens the buy popup, buying saves and selects it.
    [Fact]
    public void ItemShopSelectsOwnedSkinsAndBuysThroughThePopup()
    {
        Play.Start(("MyGem", "5000"), ("Item_1103_Buy", "True"), ("Item_1202_Buy", "True"));
        Open("Scene_Shop_Item");
        Tap("Banana_Button_6", "Set_On");
        Assert.True(Play.Printed("popup Popup_ItemBuy: shown"));
        Assert.Equal("5000", Shop_Item_Manager.Shared.m_Buy_Popup.m_Price.text);
        Tap("Popup_ItemBuy_Object", "Set_Buy");
        Assert.Equal(("0", "True", "1006"), (Play.Data("MyGem"), Play.Data("Item_1006_Buy"), Play.Data("Select_Banana")));
        Assert.True(Play.Printed("popup Popup_ItemBuy: hidden") && Play.Shown("Banana_Icon_6"));

        Tap("Bomb_Button_3", "Set_On");
        Tap("Beam_Button_2", "Set_On");
        Assert.Equal(("1103", "1202"), (Play.Data("Select_Bomb"), Play.Data("Select_Beam")));
        Assert.Single(Play.Lines.FindAll(l => l.StartsWith("popup Popup_ItemBuy: shown")));
    }

    // 6. Free gems by video (no ad is ready: paid at once), unpaid packs, back to the sub-shop.
    [Fact]
    public void GemShopPaysFreeGemsAndReportsUnpaidPurchases()
    {
        Play.Start();
        Open("Scene_UpGrade");
        Tap("UpGrade_Manager", "Scene_Shop_Gem");
        Assert.EndsWith("3/3", Label("FreeText"));
        for (int i = 0; i < 4; i++) Tap("Shop_Gem_Manager", "Set_FreeGem_Video");
        Assert.Equal(("300", "0"), (Play.Data("MyGem"), Play.Data("FreeGemCount")));
        Assert.EndsWith("0/3", Label("FreeText"));
        Assert.False(Play.Shown("FreeMark"));
        var refill = new DateTime(long.Parse(Play.Data("FreeGemTime"))) - DateTime.Now;
        Assert.InRange(refill.TotalHours, 11.9, 12);

        foreach (var buy in new[] { "Get_Gem_1", "Get_DoubleCoin" })
        {
            Play.Lines.Clear();
            Tap("Shop_Gem_Manager", buy);
            Assert.True(Play.Printed("popup Popup_InAppBuyLoding: hidden") && Play.Printed("popup Popup_BuyFailed: shown"));
            Tap("Popup_BuyFailed_Object", "Hide_Popup");
        }
        Assert.Equal(("300", null), (Play.Data("MyGem"), Play.Data("DoubleCoin")));
        Tap("Shop_Gem_Manager", "Scene_Shop");
        Assert.Equal("Scene_Shop_UpGrade", Engine.CurrentScene);
    }

    // 7. With the count at 0, a start after "FreeGemTime" refills it to 3.
    [Fact]
    public void StartAfterTheRefillTimeGivesThreeFreeGems()
    {
        Play.Start(("FreeGemCount", "0"), ("FreeGemTime", DateTime.Now.AddMinutes(-1).Ticks.ToString()));
        Assert.Equal("3", Play.Data("FreeGemCount"));
    }

    // The refill waits for its time, and a count above 0 is never refilled.
    [Theory]
    [InlineData("0", 60, "0")]
    [InlineData("2", -60, "2")]
    public void NoRefillBeforeItsTimeOrWithGemsLeft(string count, int minutes, string after)
    {
        Play.Start(("FreeGemCount", count), ("FreeGemTime", DateTime.Now.AddMinutes(minutes).Ticks.ToString()));
        Assert.Equal(after, Play.Data("FreeGemCount"));
    }

    // Too few gems: nothing is bought, and the gem shop opens.
    [Theory]
    [InlineData("Scene_Shop_Marble", "Marble_Button_2", "Shop_Buy_Button Buy_Marble", "Marble_2_Buy")]
    [InlineData("Scene_Shop_Device", "Device_Button_2", "Shop_Buy_Button Buy_Device", "Device_2_Buy")]
    [InlineData("Scene_UpGrade", "UpGrade_Button_0", "UpGrade_Manager Buy_UpGrade", "UpGrade_MaxCount")]
    [InlineData("Scene_Shop_Item", "Banana_Button_1", "Popup_ItemBuy_Object Set_Buy", "Item_1001_Buy")]
    public void TooFewGemsGoToTheGemShop(string section, string slot, string buy, string key)
    {
        Play.Start(("MyGem", "99"));
        Open(section);
        Tap(slot, "Set_On");
        Play.Do("press " + buy);
        Engine.Run(1);
        Assert.Equal("Scene_Shop_Gem", Engine.CurrentScene);
        Assert.Equal(("99", null), (Play.Data("MyGem"), Play.Data(key)));
    }

    // At level 10 the price reads MAX, and a buy does nothing (no gem shop, even with no gems).
    [Fact]
    public void UpgradeStopsAtMax()
    {
        Play.Start(("MyGem", "10200"), ("UpGrade_GageSpeed", "9"));
        Open("Scene_UpGrade");
        Tap("UpGrade_Button_2", "Set_On");
        Assert.Equal("10200", Label("UpGrade_Price"));
        Tap("UpGrade_Manager", "Buy_UpGrade");
        Assert.Equal(("0", "10", "MAX"), (Play.Data("MyGem"), Play.Data("UpGrade_GageSpeed"), Label("UpGrade_Price")));
        Assert.True(Play.Shown("UpGrade_Effect_10") && !Play.Shown("UpGrade_GemIcon") && Bar(9) == "UpGradeBar_Pop");
        Tap("UpGrade_Manager", "Buy_UpGrade");
        Assert.Equal(("Scene_Shop_UpGrade", "10"), (Engine.CurrentScene, Play.Data("UpGrade_GageSpeed")));
    }

    // Unlock-only marbles and launchers show their rule on the slot and the buy button, and a buy
    // does nothing, however many gems.
    [Fact]
    public void UnlockOnlyItemsShowTheirRuleAndCannotBeBought()
    {
        Play.Start(("MyGem", "100000"), ("LuckyCoinCount", "12"));
        Open("Scene_Shop_Marble");
        var marbles = Marble_List.Shared.m_MarbleButton_List;
        for (int i = 0; i < 4; i++) Tap("Marble_List", "Right");   // each page starts its slots when shown
        Assert.Equal(Play.Word("#LuckyCoin") + "\n38", marbles[(int)COMMON.eBallType.eBall_Clover].m_Price.text);
        Tap("Marble_Button_27", "Set_On");                 // Dog
        string dog = Play.Word("#BestScore") + "\n3000";
        Assert.Equal((dog, dog), (marbles[27].m_Price.text, Marble_List.Shared.m_Shop_Buy_Button.m_Price.text));
        Tap("Shop_Buy_Button", "Buy_Marble");
        Assert.Equal(("100000", null, "Scene_Shop_Marble"), (Play.Data("MyGem"), Play.Data("Marble_27_Buy"), Engine.CurrentScene));

        Play.Back(1);
        Tap("Shop_Manager", "Scene_Shop_Device");
        Tap("Device_List", "Right");
        Tap("Device_Button_10", "Set_On");                 // PiratesCap: 1000 balls to go with none used
        string cap = Play.Word("#Shop_Title_Ball") + "\n1000";
        Assert.Equal((cap, cap), (Device_List.Shared.m_DeviceButton_List[10].m_Price.text, Device_List.Shared.m_Shop_Buy_Button.m_Price.text));
        Tap("Shop_Buy_Button", "Buy_Device");
        Assert.Equal(("100000", null, "Scene_Shop_Device"), (Play.Data("MyGem"), Play.Data("Device_10_Buy"), Engine.CurrentScene));
    }
}
