/*
 * Checks the settings page, the gift-code flow, the how-to-play pages, the help view opened from
 * pause, how often the rating is offered, and quitting through the exit dialog, all through host
 * commands and the rendered text. The gift-code tests write a codes file into the test's data
 * folder, start a local GiftCodeServer on it, and use WEB_HOST_MAP to send the game's requests for
 * the gift host to that server. StartServer keeps the server in a field, and the explicit Dispose
 * closes it before GameTest's cleanup deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest, IDisposable
{
    /// <summary>
    /// Null unless StartServer ran, which is why Dispose uses ?.
    /// </summary>
    GiftCodeServer server;

    static void Tap(string handler, float wait = 0f)
    {
        Commands.Run("tap " + handler);
        EngineLoop.Run(wait);
    }

    /// <summary>The sources the boot scene's AudioManager plays its click and its main music on.</summary>
    static (AudioSource click, AudioSource music) Audio()
    {
        // The audio sources are children of the AudioManager named by the sound or music enum's
        // integer.
        Transform manager = SingletonMono<AudioManager>.I.transform;
        return (manager.Find("sound_" + (int)MenuSoundIndex.CLICK).GetComponent<AudioSource>(),
            manager.Find("music_" + (int)MusicIndex.MAIN).GetComponent<AudioSource>());
    }

    [Fact]
    public void SettingsSwitchesTakeEffectAndSurviveARestartAndItsPagesOpenAndClose()
    {
        BootToMenu();
        Tap("MenuView.OnSetting", 1f);
        var audio = Audio();
        // Sound is switched off before this tap's click would play, so the click source stays
        // silent.
        Tap("SettingView.OnSoundChange");
        Assert.False(audio.click.isPlaying);
        Tap("SettingView.OnMusicChange");
        Tap("SettingView.OnVibrateChange");
        Assert.Contains("LBL_SOUND: OFF\n  LBL_MUSIC: OFF\n  LBL_VIBRATE: OFF", Commands.Show());
        // With vibration off, the label's backing image turns black.
        Assert.Equal(Color.black, UnityEngine.Object.FindObjectOfType<SettingView>().LBL_VIBRATE.transform.parent.GetComponent<Image>().color);
        Assert.False(SingletonMono<DataManager>.I.isVibrateOn);

        // Restarts on the same save. All three switches read back OFF afterwards.
        EngineLoop.Reset();
        Boot();
        Tap("MenuView.OnSetting", 1f);
        Assert.Contains("LBL_SOUND: OFF\n  LBL_MUSIC: OFF\n  LBL_VIBRATE: OFF", Commands.Show());
        // Fetched again, because the restart brings up the boot scene's AudioManager anew.
        audio = Audio();
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        // Music is off, so asking for the main music leaves it silent.
        Assert.False(audio.music.isPlaying);
        Tap("SettingView.OnSoundChange");
        // Turning sound back on lets this very tap play its click.
        Assert.True(audio.click.isPlaying);
        Assert.Contains("LBL_SOUND: ON", Commands.Show());

        Tap("SettingView.OnFB");
        Assert.StartsWith("https://www.facebook.com/", Application.LastOpenedURL);
        Tap("SettingView.OnControl");
        Assert.Contains("dialog: BaseDialog (HelpDialog)", Commands.Show());
        Tap("BaseDialog.OnBack");
        Assert.DoesNotContain("dialog:", Commands.Show());
        Tap("SettingView.OnCredit", 1f);
        Assert.Contains("view: CreditView", Commands.Show());
        Tap("CreditView.OnClose", 1f);
        Assert.Contains("view: SettingView", Commands.Show());
    }

    void StartServer(string codes)
    {
        string file = Path.Combine(dataDir, "codes.json");
        File.WriteAllText(file, codes);
        // The port is read back from server.Port rather than fixed in the test.
        server = GiftCodeServer.Start(file, 0);
        Environment.SetEnvironmentVariable("WEB_HOST_MAP", "https://pastebin.com=http://127.0.0.1:" + server.Port);
    }

    /// <summary>
    /// Re-listing IDisposable makes this the method that runs through the interface. It stops the
    /// server and clears the host map before the base cleanup deletes the folder holding
    /// codes.json.
    /// </summary>
    void IDisposable.Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("WEB_HOST_MAP", null);
        Dispose();
    }

    /// <summary>Types the code, uses it and closes the message it ends in; answers that message.</summary>
    static string UseGiftCode(string code)
    {
        Commands.Run("tap InputField.set_text " + code);
        Tap("GiftCodeDialog.OnUse");
        // The message is read before OnBack closes its dialog.
        string message = UnityEngine.Object.FindObjectOfType<MessageDialog>().msg.text;
        Tap("MessageDialog.OnBack");
        return message;
    }

    [Fact]
    public void AGiftCodeForThisDevicePaysItsDiamondsAndFightersOnce()
    {
        BootToMenu();
        string device = SingletonMono<GiftCodeManager>.I.GetShortUDID();
        // The code carries this device's short id, so it passes the device check.
        StartServer("{\"GIFT0001\": {\"UDID\": \"" + device + "\", \"Diamond\": 50, \"Fighter\": [\"FIGHTER_8\"]}}");
        int diamonds = SingletonMono<DataManager>.I.diamond;
        Tap("MenuView.OnSetting", 1f);
        Tap("SettingView.OnGiftCode");
        Assert.Contains("DeviceIDText: User ID: " + device, Commands.Show());
        Assert.Equal("Receive gift success!! 50 Diamond and anwsome fighters!!", UseGiftCode("GIFT0001"));
        Assert.Equal(diamonds + 50, SingletonMono<DataManager>.I.diamond);
        Assert.True(SingletonMono<DataManager>.I.IsUnlockCharacter("FIGHTER_8"));

        // Restarts on the same save. The used code is refused and the diamond count stays at +50.
        EngineLoop.Reset();
        Boot();
        Tap("MenuView.OnSetting", 1f);
        Tap("SettingView.OnGiftCode");
        Assert.Equal("Giftcode error: UsedGiftCode!!", UseGiftCode("GIFT0001"));
        Assert.Equal(diamonds + 50, SingletonMono<DataManager>.I.diamond);
        Tap("GiftCodeDialog.OnClose");
        Assert.DoesNotContain("dialog:", Commands.Show());
    }

    [Fact]
    public void AWrongUnknownOrOtherDevicesCodeOrNoServerEndsInItsMessageAndPaysNothing()
    {
        BootToMenu();
        StartServer("{\"OTHERDEV\": {\"UDID\": \"zzzzzz\", \"Diamond\": 500}}");
        int diamonds = SingletonMono<DataManager>.I.diamond;
        Tap("MenuView.OnSetting", 1f);
        Tap("SettingView.OnGiftCode");
        // A mistyped code and one missing from the file both end as Invalid_GiftCode. A code made
        // out to another id ends as WrongUDID.
        Assert.Equal("Giftcode error: Invalid_GiftCode!!", UseGiftCode("GIFT001"));
        Assert.Equal("Giftcode error: Invalid_GiftCode!!", UseGiftCode("UNKNOWN1"));
        Assert.Equal("Giftcode error: WrongUDID!!", UseGiftCode("OTHERDEV"));
        server.Dispose();
        // With the server stopped, the same request ends as InternalError.
        Assert.Equal("Giftcode error: InternalError!!", UseGiftCode("OTHERDEV"));
        Assert.Equal(diamonds, SingletonMono<DataManager>.I.diamond);
        Assert.Contains("dialog: GiftCodeDialog", Commands.Show());
        // The input field is empty again after these uses.
        Assert.Equal("", UnityEngine.Object.FindObjectOfType<GiftCodeDialog>().GiftCodeField.text);
    }

    static string Step()
    {
        // Keeps only the trimmed LBL_STEP lines, joined by "|", so a second step label would show
        // up as an extra entry.
        return string.Join("|", Commands.Show().Split('\n').Where(line => line.Contains("LBL_STEP")).Select(line => line.Trim()));
    }

    [Fact]
    public void HowToPlayPagesThroughItsStepsBothWaysAndGoesBack()
    {
        BootToMenu();
        Tap("MenuView.OnHowToPlay", 1f);
        Assert.Equal("LBL_STEP: STEP 1/4", Step());
        Tap("TutorialView.OnNext");
        Assert.Equal("LBL_STEP: STEP 2/4", Step());
        // Paging wraps both ways: from step 2, two steps back reach 4/4, and a step forward from
        // 4/4 reaches 1/4.
        Tap("TutorialView.OnPre");
        Tap("TutorialView.OnPre");
        Assert.Equal("LBL_STEP: STEP 4/4", Step());
        Tap("TutorialView.OnNext");
        Assert.Equal("LBL_STEP: STEP 1/4", Step());
        Tap("TutorialView.OnBack", 1f);
        Assert.Contains("view: MenuView", Commands.Show());
    }

    void StartMatch()
    {
        BootToMenu();
        // Ten seconds of frames carry the match through its intro.
        Tap("GameManager.OnPlay", 10f);
    }

    [Fact]
    public void HelpOpensFromThePauseAndClosesBackToIt()
    {
        StartMatch();
        Tap("InGameGUI.OnPause", 1f);
        Tap("PauseView.OnHelp", 1f);
        Assert.Contains("view: HelpView", Commands.Show());
        Tap("HelpView.OnClose", 1f);
        Assert.Contains("view: PauseView", Commands.Show());
    }

    /// <summary>The reward screen of the next won match: answers whether it offers the rating.</summary>
    static bool RatingOfferedOnWin()
    {
        // Opens the reward view straight away, with no match, to count one more win toward the
        // rating offer.
        ViewManager.SwitchView(ViewIndex.RewardView);
        EngineLoop.Run(0.5f);
        return Commands.Show().Contains("dialog: RatingDialog");
    }

    [Fact]
    public void EveryThirdWinOffersTheRatingWhichOpensTheStoreOrCloses()
    {
        StartMatch();
        Tap("NpcControl.OnDead", 7f);
        Assert.Contains("view: RewardView", Commands.Show());
        Assert.Contains("dialog: RatingDialog", Commands.Show());
        Tap("RatingDialog.OnNo");
        Assert.DoesNotContain("dialog:", Commands.Show());

        // After the first offer, two wins pass without one and the third offers it again.
        Assert.False(RatingOfferedOnWin());
        Assert.False(RatingOfferedOnWin());
        Assert.True(RatingOfferedOnWin());
        Tap("RatingDialog.OnYes");
        Assert.Contains("play.google.com/store", Application.LastOpenedURL);
        Assert.DoesNotContain("dialog:", Commands.Show());
        // Once the store has been opened, the next third win does not offer the rating.
        Assert.False(RatingOfferedOnWin());
        Assert.Equal(12, SingletonMono<DataManager>.I.saveData.ratingCounter);
    }

    [Fact]
    public void TheExitDialogQuitsTheGameAndTheHostEnds()
    {
        SeenTutorial();
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        // The script is fed to the host's own Main through the console. Both streams are restored
        // in finally so that later tests keep the real console.
        Console.SetIn(new StringReader("key Escape\ntap ExitGameDialog.OnOK\nshow\n"));
        Console.SetOut(printed);
        try
        {
            Assert.Equal(0, Program.Main(new string[0]));
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        Assert.Contains("[Application] Quit", printed.ToString());
        // The quit ends the host before the scripted show command prints a scene.
        Assert.DoesNotContain("scene:", printed.ToString());
    }
}
