// The `game` scene, menu part: the splash, the seven lane buttons with their icons and the sprite names of
// each screen, level selection (covers, previews, stars), health and progress bars, pause button, results
// labels, the auto pedal toggle and the print labels.
using UnityEngine;
using static Proto;

public partial class GameScene
{
    /// <summary>Song titles: the first line of each chart, and the names of the preview objects.</summary>
    static readonly string[] Titles = { "Barcarolle", "InTheHallOfTheMountainKing", "Mechtropoly", "TowerTreble",
        "Level2", "Reverie", "AndroidsDaydream", "Eclipse" };

    /// <summary>
    /// Filled with the seven lane buttons in BuildMenus and later read through Menu.buttons, by
    /// playFiller (index 3) and by the auto pedal toggle (index PedalLane).
    /// </summary>
    UISprite[] buttons = new UISprite[7];

    /// <summary>
    /// Must run after BuildPlay: it reads NoteManager, tips, titleLabel, countdown, discoBall, rain
    /// and the other fields BuildPlay fills, and tips[i] would otherwise still be null.
    /// BuildEffects in turn depends on the Menu set here.
    /// </summary>
    void BuildMenus()
    {
        Transform r = root.transform;
        GameObject menuObj = Make("Menu", r, 0, 0);
        Menu = menuObj.AddComponent<bMenuButtons>();
        AudioSource music = menuObj.AddComponent<AudioSource>();
        // The menu AudioSource starts on the silence clip, looping.
        music.clip = silence;
        music.loop = true;
        AudioSource click = Sound("ClickFX", r);
        // The click sound gets bReadVolumeFromPlayerPrefs, so it follows the stored volume.
        click.gameObject.AddComponent<bReadVolumeFromPlayerPrefs>();

        // Splash: the logo hands over to the title card, which asks for the main menu.
        bSplashLogic splash2 = Splash("Splash2", 1f, 1f);
        splash2.fireworksSoundFX = fireworksFX;
        splash2.particlesleft = fireworksLeft;
        splash2.particlesright = fireworksRight;
        splash2.preMenuSFX = Sound("PreMenuFX", r);
        splash2.enabled = false;
        Splash("Splash1", 0.5f, 2f).triggerNext = splash2;

        // A keyboard light for lane 1, built before the buttons so their input script has the last word.
        UISprite keyLight = Sprite("KeyLight", ui, -600, -250, "light", 16);
        // The key light listens as input index 0 on LaneKeys[0], the same index and key as the
        // first lane button.
        bInputHandling keys = keyLight.gameObject.AddComponent<bInputHandling>();
        keys.globalInputIndex = 0;
        keys.whichKey = LaneKeys[0];

        // The seven lane buttons, on layers Lane1..Lane7, each with its icon and key.
        GameObject row = Make("Buttons", ui, 0, -320);
        UISprite[] icons = new UISprite[7];
        // For each lane i, the button sits at x = (i - 3) * 170, from -510 to 510, on layer 8 + i,
        // from 8 to 14, with an emission-off particle system, a 40-radius 2D collider, the lane's
        // key and the lane's tip.
        for (int i = 0; i < 7; i++)
        {
            UISprite b = Sprite("Button" + (i + 1), row.transform, (i - 3) * 170, 0, "button", 120);
            GameObject go = b.gameObject;
            go.layer = 8 + i;
            UIButton ub = go.AddComponent<UIButton>();
            // Pressing dims the button to a half-transparent grey, and releasing brings it back to
            // white.
            ub.pressed = new Color(0.6f, 0.6f, 0.6f, 0.5f);
            ub.defaultColor = Color.white;
            Tween<TweenColor>(go, 0.2f);
            go.AddComponent<ParticleSystem>().enableEmission = false;
            go.AddComponent<CircleCollider2D>().radius = 40;
            bGlobalInputOnButtonPress input = go.AddComponent<bGlobalInputOnButtonPress>();
            input.globalInputIndex = i;
            input.menuButtonsScript = Menu;
            // tips[i] comes from BuildPlay; the button's input script and the tip share index i.
            input.buttonTip = tips[i];
            input.buttonTipColorOn = Color.white;
            input.buttonTipColorOff = Color.grey;
            go.AddComponent<UIButtonKey>().keyCode = LaneKeys[i];
            icons[i] = Sprite("Icon" + (i + 1), go.transform, 0, 0, "-", 64);
            buttons[i] = b;
        }

        // Level selection: the covers turn on a rigid body; the previews play the song under the cover.
        GameObject levelRoot = Make("LevelSelection", r, 0, 0, 3);
        GameObject covers = Make("Covers", levelRoot.transform, 0, 0);
        Rigidbody body = covers.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.angularDrag = 4;
        for (int i = 0; i < 8; i++)
        {
            // Covers are placed at radius 2 in the XZ plane, stepping -22.5 degrees. For i = 0, a
            // = 0 gives (0, 0, -2); for i = 4, a = -90 degrees gives (-2, 0, 0); the eight covers
            // span 0 to -157.5 degrees.
            float a = -i * 22.5f * Mathf.Deg2Rad;
            Rend("Cover" + (i + 1), covers.transform, 0, 0, "Diffuse").transform.localPosition = new Vector3(2 * Mathf.Sin(a), 0, -2 * Mathf.Cos(a));
        }
        GameObject previewRoot = Make("Previews", r, 0, 0);
        AudioSource[] previews = new AudioSource[8];
        for (int i = 0; i < 8; i++)
        {
            // Previews are named from Titles in the same order as the covers and start at volume
            // 0.
            previews[i] = Sound(Titles[i], previewRoot.transform, true);
            previews[i].volume = 0;
        }
        UISprite[] stars = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            // Selection stars sit at x = -100, -50, 0, 50 and 100. Each starts at alpha 0 and gets
            // a 0.3 s slide from y = -120 to -100, a grey-to-yellow tint and a fade.
            stars[i] = Sprite("Star" + (i + 1), ui, (i - 2) * 50, -100, "star", 40);
            stars[i].alpha = 0;
            TweenPosition move = Tween<TweenPosition>(stars[i].gameObject, 0.3f);
            move.from = new Vector3((i - 2) * 50, -120, 0);
            move.to = new Vector3((i - 2) * 50, -100, 0);
            TweenColor tint = Tween<TweenColor>(stars[i].gameObject, 0.3f);
            tint.from = Color.grey;
            tint.to = Color.yellow;
            Fade(stars[i].gameObject, 0, 1, 0.3f);
        }
        GameObject highlight = Sprite("SelectionHighlight", ui, 0, 80, "highlight", 300).gameObject;
        highlight.SetActive(false);

        LevelSelection = covers.AddComponent<bLevelSelectionController>();
        LevelSelection.nguiPrintTitleLabel = titleLabel;
        LevelSelection.selectionHighlight = highlight;
        LevelSelection.previews = previews;
        LevelSelection.clickFX = click;
        LevelSelection.stars = stars;
        LevelSelection.rotyLabel = Label("RotYLabel", ui, 560, 300, "");
        LevelSelection.cursorLabel = Label("CursorLabel", ui, 560, 270, "");
        LevelSelection.noteManager = NoteManager;
        LevelSelection.menuButtons = Menu;
        // The controller gets a copy of Levels, so changes to its array do not reach the static
        // one.
        LevelSelection.levelName = (string[])Levels.Clone();

        // Results: five stars, the rating and score labels and where they slide to.
        UISprite[] resultStars = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            // Result stars sit at x = -140 to 140 in steps of 70, at y = 220, each with a 0.5 s
            // fade and bWinloseStarAnimate.
            resultStars[i] = Sprite("ResultStar" + (i + 1), ui, (i - 2) * 70, 220, "star", 60);
            resultStars[i].alpha = 0;
            Fade(resultStars[i].gameObject, 0, 1, 0.5f);
            resultStars[i].gameObject.AddComponent<bWinloseStarAnimate>();
        }
        // The win/lose label starts at x = -900 and the score label at x = 900, and both start
        // inactive.
        UILabel winLose = Label("WinLoseLabel", ui, -900, 150, "");
        winLose.gameObject.SetActive(false);
        UILabel score = Label("ScoreLabel", ui, 900, 0, "");
        score.gameObject.AddComponent<bScoreAnimate>();
        score.gameObject.SetActive(false);

        // Bars: health (follows g_health, fills on entering play) and progress with its indicator.
        UISprite health = Sprite("HealthBar", ui, -600, 0, "health", 40);
        Health = health.gameObject.AddComponent<bShowHealth>();
        Health.lowHPSoundFX = Sound("LowHealthFX", r);
        Health.DiscoBall = discoBall;
        Health.hidingPosition = Make("DiscoHidingPlace", r, 0, 8, 2).transform;
        Health.rain2 = rain;
        Health.bgSparkles = bgSparkles;
        Health.DiscoBallArtifact = discoArtifact;
        Health.labelCarefulFade = FadingLabel("CarefulLabel", ui, 0, -20, "CAREFUL!");
        Health.tips = tips;
        Health.loseSoundFX_Whoosh = Sound("LoseWhooshFX", r);
        Health.loseSoundFX_Scratch = Sound("LoseScratchFX", r);
        Health.mainTrack = NoteManager.mAudio;
        // bIncreaseFillAmount is linked to Health but starts disabled.
        bIncreaseFillAmount fill = health.gameObject.AddComponent<bIncreaseFillAmount>();
        fill.showHealth = Health;
        fill.enabled = false;
        UISprite progress = Sprite("ProgressBar", ui, 0, 340, "progress", 1200);
        Fade(progress.gameObject, 0, 1, 0.5f);
        UISprite indicator = Sprite("ProgressIndicator", ui, -600, 340, "indicator", 16);
        indicator.gameObject.AddComponent<bSetProgressIndicatorPosition>().targetScreenWidth = 600;
        UISprite pause = Sprite("PauseButton", ui, 600, 320, "pause", 48);
        // The pause button calls Menu's method by the string "PauseButtonPressed", and it starts
        // inactive.
        pause.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(Menu, "PauseButtonPressed"));
        pause.gameObject.AddComponent<CircleCollider2D>().radius = 24;
        pause.gameObject.SetActive(false);
        UISprite playFill = Sprite("PlayFill", ui, 0, -320, "fill", 140);
        bSpriteValueIncrement playFiller = playFill.gameObject.AddComponent<bSpriteValueIncrement>();
        playFiller.myUISprite = health;
        playFiller.showHealthScript = Health;
        // buttons[3] is the middle button, the slot that the menu and level arrays below label
        // "play".
        playFiller.animatingPlayButtonTransform = buttons[3].transform;

        Menu.cheeringEndJingle = cheering;
        Menu.bgFireworks = bgFireworks;
        UITexture howTo = Make("HowToPlay", ui, 0, 0).AddComponent<UITexture>();
        howTo.alpha = 0;
        Fade(howTo.gameObject, 0, 1, 3);
        Menu.howToPlayUITexture = howTo;
        Menu.levelSelectionController = LevelSelection;
        Menu.stars = stars;
        Menu.winlose_stars = resultStars;
        Menu.countdownObj = countdown;
        Menu.rain2 = rain;
        Menu.bgSparkles = bgSparkles;
        Menu.levelSelectionEaseType = iTween.EaseType.easeInOutCubic;
        Menu.levelSelectionTweenScaleTime = 1;
        UILabel credits = Label("CreditsLabel", ui, 0, 100, "Credits");
        credits.alpha = 0;
        Fade(credits.gameObject, 0, 1, 1);
        Menu.creditsParentLabel = credits;
        Menu.clickMenuSoundFX = click;
        Menu.noteManager = NoteManager;
        Menu.levelSelectionRoot = levelRoot;
        Menu.buttons = buttons;
        Menu.icon = icons;
        Menu.pauseButton = pause;
        Menu.progressBar = progress;
        Menu.progressIndicator = indicator;
        Menu.healthBar = health;
        Menu.DiscoBall = discoBall;
        Menu.DiscoBallArtifact = discoArtifact;
        Menu.location = discoLocation;
        Menu.WinLocation = Make("WinLocation", ui, 0, 150);
        Menu.WinLocation2 = Make("WinLocation2", ui, 0, 0);
        Menu.MenuParticle = Particles("MenuParticle", r).gameObject;
        UITexture title = Make("GameTitle", ui, 0, 200).AddComponent<UITexture>();
        title.gameObject.AddComponent<bFadeInUITexture>().fadeInTime = 1;
        Menu.title = title;
        Menu.winLoseLabel = winLose;
        Menu.HighScoreLabel = score;
        // Each screen array has seven entries, one for each button index 0 to 6, in the same order
        // as the buttons built above.
        Menu.menu = new[] { "credits", "-", "audioToMute", "play", "howToPlay", "-", "social" };
        Menu.level = new[] { "next", "-", "back", "play", "howToPlay", "-", "previous" };
        Menu.credit = new[] { "-", "-", "back", "-", "-", "-", "-" };
        Menu.winlose = new[] { "-", "-", "retry", "-", "levelSelect", "-", "-" };
        Menu.pause = new[] { "credits", "levelSelect", "audioToMute", "resume", "howToPlay", "restart", "social" };

        // Auto pedal: its key or a click toggles it; it takes over the pedal lane's button, key and input.
        UISprite pedal = Sprite("AutoPedal", ui, 600, -200, "pedal", 64);
        pedal.gameObject.AddComponent<CircleCollider2D>().radius = 32;
        bUI_ToggleAutoPedal toggle = pedal.gameObject.AddComponent<bUI_ToggleAutoPedal>();
        // PedalLane indexes tips and buttons, both of length 7, so it must lie in 0..6; the toggle
        // takes over that lane's trigger, button, key and input script.
        toggle.myOnNoteTrigger = tips[PedalLane].GetComponent<bOnNoteTrigger>();
        toggle.myButton = buttons[PedalLane].GetComponent<UIButton>();
        toggle.myButtonKey = buttons[PedalLane].GetComponent<UIButtonKey>();
        toggle.myGlobalInput = buttons[PedalLane].GetComponent<bGlobalInputOnButtonPress>();
        toggle.autoLabel = Label("AutoLabel", pedal.transform, 0, 40, "AUTO");
        // The AUTO label starts disabled.
        toggle.autoLabel.enabled = false;
        pedal.gameObject.AddComponent<UIButtonKey>().keyCode = AutoPedalKey;

        // The print labels of play.
        Label("ProgressLabel", ui, -560, 300, "").gameObject.AddComponent<bNGUILabelPrintProgress>();
        Label("StreakLabel", ui, -560, 270, "").gameObject.AddComponent<bNGUILabelPrintStreak>();
        Label("InputLabel", ui, -560, 240, "").gameObject.AddComponent<bNGUILabelPrintInput>();
        Label("LanesLabel", ui, -560, 210, "").gameObject.AddComponent<bNGUI_ShowLanes>();
        Label("FpsLabel", ui, -560, 180, "").gameObject.AddComponent<bNGUI_ShowFPS>();
    }

    /// <summary>
    /// Builds a Dissolve renderer under root with a bSplashLogic holding the stay time and fade-out
    /// factor. It returns the component so the caller can set triggerNext and the other fields.
    /// </summary>
    bSplashLogic Splash(string name, float stay, float fadeOut)
    {
        Renderer r = Rend(name, root.transform, 0, 0, "Custom/Dissolve");
        bSplashLogic s = r.gameObject.AddComponent<bSplashLogic>();
        s.stayTime = stay;
        s.fadeOutFactor = fadeOut;
        return s;
    }
}
