/*
 * These xUnit tests drive the main menu through the text commands of Play.Do ("click name", "key
 * X", "wait seconds", "slide name value") and check the screen text from Program.Look, PlayerPrefs
 * values, or console output captured by Play.Printed. Each test first calls Play.Fresh, which
 * clears PlayerPrefs, resets the time scale and quit flag, replaces the integration manager
 * instance, seeds Random with 7 and restarts the program. The tests share PlayerPrefs, the active
 * scene and static instances, so Play.cs turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    [Fact]
    public void StartOpensLevelSelection()
    {
        Play.Fresh();
        // Look lists buttons as "[name] label <sprite>", texts as "name: text" and sliders as
        // "name = value".
        Assert.Contains("[btn_Start] Start", Program.Look());
        Play.Do("click btn_Start", "wait 1");
        var screen = Program.Look();
        // Level 1 is already marked selected when the level screen opens.
        Assert.Contains("[Level1] Level 1 <spr_Selected>", screen);
        Assert.DoesNotContain("[btn_Start]", screen);
    }

    [Fact]
    public void ScreensAreReachedByButtonsAndKeys()
    {
        Play.Fresh();
        // Each "wait 1" lets a screen transition finish before the screen is read. P and O are
        // checked at once, with no wait.
        Play.Do("click btn_Shop", "wait 1");
        Assert.Contains("[btn_BasicBundle]", Program.Look());
        Play.Do("key Escape", "wait 1");
        Assert.Contains("[btn_Start]", Program.Look());
        Play.Do("key S", "wait 1");
        Assert.Contains("[btn_Done]", Program.Look());
        Play.Do("key M", "wait 1");
        Assert.Contains("[btn_Start]", Program.Look());
        Play.Do("key P");
        Assert.Contains("txt_Title: Test", Program.Look());
        Play.Do("key O");
        Assert.DoesNotContain("txt_Title", Program.Look());
    }

    [Fact]
    public void BackRetracesTheHistoryWhileScreensFade()
    {
        Play.Fresh();
        // The path goes Start, then level selection, then Next to the gun screen, then Back. Back
        // must land on level selection, not the main menu.
        Play.Do("click btn_Start", "wait 1", "click btn_Next", "wait 1", "click btn_Back", "wait 1");
        Assert.Contains("[Level1]", Program.Look());
        Play.Do("click btn_Back", "wait 1", "key Escape", "wait 1");
        Assert.Contains("[btn_Start]", Program.Look());

        var main = Object.FindObjectsOfType<UIScreen>().First(s => s.screenID == UIScreenType.MainMenu).GetComponent<CanvasGroup>();
        // There is no wait here, so the main menu is still mid-fade. Taps during the fade are
        // refused, and Do returns "nothing to tap".
        Play.Do("click btn_Setting");
        Assert.InRange(main.alpha, 0.01f, 0.99f);
        Assert.Contains("nothing to tap", Play.Do("click btn_Start"));
    }

    [Fact]
    public void MainMenuOpensLinksScreensAndQuits()
    {
        Play.Fresh();
        // Printed swaps Console.Out, so the link buttons' "Opening" lines are captured. Remove Ads
        // changes nothing, because the fresh integration manager has not answered paid.
        var printed = Play.Printed("click btn_PrivacyPolicy", "click btn_RateUs", "click btn_MoreGames", "click btn_RemoveAds");
        Assert.Contains("Opening https://example.com/privacy-policy", printed);
        Assert.Contains("details?id=com.sniper.shooter", printed);
        Assert.Contains("more-games", printed);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));

        Play.Do("click weaponsButton");
        Assert.Contains("[btnGetCoins]", Program.Look());
        // The marksman screen, reopened after btnDefault and Back, still shows btnDefault.
        Play.Do("click backButton", "click marksmanButton", "click btnDefault", "click backButton", "click marksmanButton");
        Assert.Contains("[btnDefault]", Program.Look());

        // In the quit popup the second button cancels and the first one quits.
        Play.Do("click btn_Quit", "click btn_PopupSecond");
        Assert.False(Application.hasQuit);
        Play.Do("click btn_Quit", "click btn_PopupFirst");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void PlayLoadsTheLevelAfterASecondAndTheBorderGoesOnceLevelOneIsWon()
    {
        Play.Fresh();
        Assert.Contains("Border", Program.Look());
        // At 0.9 s the loading slider still reads 0.00. By 1.1 s in total the gameplay scene is
        // active.
        Play.Do("click playButton", "wait 0.9");
        Assert.Contains("slider_Loading = 0.00", Program.Look());
        Play.Do("wait 0.2");
        Assert.Equal(GameConfiguration.GAMEPLAY_SCENE, SceneManager.GetActiveScene().name);

        // Setting Level2 marks level one as won. The menu reached through Home must hide Border
        // and show the saved cash.
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Cash", 700);
        Play.Do("click btn_Paused", "click btn_Home", "wait 1.1");
        var menu = Program.Look();
        Assert.DoesNotContain("Border", menu);
        Assert.Contains("textCash: 700", menu);
    }

    [Fact]
    public void LevelSelectionShowsUnlockedLevelsAndSavesTheChoiceOnNext()
    {
        Play.Fresh();
        // Only Level3 is unlocked, so no Level2 button is listed.
        PlayerPrefs.SetInt("Level3", 1);
        Play.Do("click btn_Start", "wait 1");
        Assert.DoesNotContain("[Level2]", Program.Look());
        Play.Do("click Level3");
        Assert.Contains("[Level3] Level 3 <spr_Selected>", Program.Look());
        // Selecting a level does not save it. Only Next writes 3 to the current level key.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConfiguration.CURRENT_LEVEL_KEY));
        Play.Do("click btn_Next", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt(GameConfiguration.CURRENT_LEVEL_KEY));
        Assert.Contains("txt_GunName: Hunter", Program.Look());
    }

    [Fact]
    public void GunShopSellsForCashAndEquipsOneGun()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("Cash", 1000);
        // From the default Hunter, PreviousGun wraps to Titan (price 2500). Next stays locked
        // until the gun is owned.
        Play.Do("click btn_Start", "wait 1", "click btn_Next", "wait 1", "click btn_PreviousGun");
        var titan = Program.Look();
        Assert.Contains("txt_GunName: Titan", titan);
        Assert.Contains("[btn_PurchaseGun] 2500", titan);
        Assert.Contains("[btn_Next] Next (locked)", titan);

        // With 1000 cash against a 2500 price, the popup offers a paid purchase. The unpaid answer
        // leaves GunTitan at 0.
        Play.Do("click btn_PurchaseGun");
        Assert.Contains("[btn_PopupSecond] Buy $ 2.99", Program.Look());
        Play.Do("click btn_PopupSecond");
        Assert.Equal(0, PlayerPrefs.GetInt("GunTitan"));
        Zalrotro.IntegrationManager.Instance.AnswerPaid(true);
        var printed = Play.Printed("click btn_PurchaseGun", "click btn_PopupSecond");
        // After a paid answer the purchase event is printed exactly once.
        Assert.Single(printed.Split('\n'), line => line.Contains("Titan_Gun_Purchased"));
        Assert.Equal(1, PlayerPrefs.GetInt("GunTitan"));

        // The popup's first button buys with cash: 1000 − 800 = 200, shown in both PlayerPrefs and
        // txt_CashInHand.
        Play.Do("click btn_PreviousGun", "click btn_PurchaseGun", "click btn_PopupFirst");
        Assert.Equal(200, Play.Cash);
        Assert.Equal("200", Play.Text("txt_CashInHand"));
        // After equipping and moving two guns forward, the shown gun is the equipped one again,
        // and the saved equipped id is 1.
        Play.Do("click btn_EquipGun", "click btn_NextGun", "click btn_NextGun");
        Assert.Contains("[btn_EquipGun] Equipp", Program.Look());
        Assert.Equal(1, PlayerPrefs.GetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID));

        Play.Do("click btn_Next", "wait 1.1");
        Assert.Equal(GameConfiguration.GAMEPLAY_SCENE, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InAppPurchasesChangeNothingUnlessPaid()
    {
        Play.Fresh();
        // None of these purchases was answered as paid, so cash stays 0 and no RemoveAds key is
        // written.
        Play.Do("click btn_RemoveAds", "click btn_Store", "wait 1", "click btn_ExculsieBundle");
        Assert.Equal(0, Play.Cash);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));

        Zalrotro.IntegrationManager.Instance.AnswerPaid(true);
        Play.Do("click btn_ExculsieBundle");
        // The paid exclusive bundle adds 10000 cash.
        Assert.Equal(10000, Play.Cash);
        Assert.Equal("10000", Play.Text("txt_CashInHand"));
        Play.Do("click btn_Back", "wait 1", "click btn_RemoveAds");
        Assert.True(PlayerPrefs.HasKey("RemoveAds"));
        // Cash now covers Titan's price, so the purchase goes through with no popup: 10000 − 2500
        // = 7500.
        Play.Do("click btn_Start", "wait 1", "click btn_Next", "wait 1", "click btn_PreviousGun", "click btn_PurchaseGun");
        Assert.Equal(7500, Play.Cash);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSaveSensitivity()
    {
        Play.Fresh();
        Play.Do("click btn_Setting", "wait 1", "click btn_Music", "click btn_Sound", "slide slider_Sensitivity 0.4");
        var music = GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
        // The music button mutes the AudioSource on the main camera.
        Assert.True(music.mute);
        Assert.Contains("[btn_Sound] Sound <spr_Off>", Program.Look());
        // A saved Sound value of 1 goes with the Off sprite.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Sensitivity 0.4 is compared to three decimal places.
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sensitivity"), 3);
        Play.Do("click btn_Music", "click btn_Done", "wait 1");
        Assert.False(music.mute);
        Assert.Contains("[btn_Start]", Program.Look());
    }

    [Fact]
    public void FreeCashAddsTheRewardedVideosReward()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("Cash", 250);
        Play.Do("click btn_FreeCash");
        // The rewarded video adds 100 to the cash: 250 + 100 = 350.
        Assert.Equal("350", Play.Text("txt_CashInHand"));
    }

    [Fact]
    public void WeaponsScreenGivesStartingCashBrowsesAndSells()
    {
        Play.Fresh();
        Play.Do("click weaponsButton", "click btnAscending");
        // With no saved cash, opening the weapons screen sets it to INITIAL_CASH.
        Assert.Equal(GameConfiguration.INITIAL_CASH, Play.Cash);
        Assert.Contains("labelCash: 1000", Program.Look());
        Assert.Contains("labelPrice: 800", Program.Look());
        Play.Do("click btnDescending", "click btnPurchase");
        // Buying Hunter sets its key and the purchase count, and the button turns to Select.
        Assert.Equal(1, PlayerPrefs.GetInt("Hunter"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnitsPurchased"));
        Assert.Contains("[btnPurchase] Select", Program.Look());
        Play.Do("click btnGetCoins");
        // Cash is still INITIAL_CASH before the coins are added, so buying Hunter cost nothing.
        Assert.Equal(GameConfiguration.INITIAL_CASH + GameConfiguration.LOSE_CASH, Play.Cash);
    }

    [Fact]
    public void MarksmanChoosesTheEquippedWeaponAndGoesBackToWeapons()
    {
        Play.Fresh();
        // Three steps up from the start reach Titan.
        Play.Do("click marksmanButton", "click btnAscending", "click btnAscending", "click btnAscending");
        Assert.Contains("labelName: Titan", Program.Look());
        Play.Do("click btnPurchase");
        // Choosing Titan saves equipped id 2 and returns to the weapons screen. btnDefault later
        // resets the id to 0.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID));
        var screen = Program.Look();
        Assert.Contains("[btnGetCoins]", screen);
        Assert.DoesNotContain("[btnDefault]", screen);
        Play.Do("click marksmanButton", "click btnDefault");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConfiguration.KEY_EQUIPPED_WEAPON_ID));
    }
}
