/*
 * Builds each menu scene and the loading screen as Host's scene table calls them. Every scene
 * makes its own BaseButtons or other script object and named buttons whose actions are that
 * script's methods, so Host's "click Name" calls the method directly. MainScreen and Credits share
 * the social buttons through Links. The single static mixer is the same object each time
 * MainScreen is built.
 */
using UnityEngine;
using UnityEngine.Audio;
using static Build;

// The menu scenes as the editor would lay them out: what their scripts look up and wire, no more.
public static class MenuScenes
{
    // The mixer is an asset: it outlives the scenes.
    public static readonly AudioMixer Mixer = new AudioMixer { name = "Mixer" };

    public static void MainScreen()
    {
        var buttons = Add<BaseButtons>(Obj("BaseButtons"));
        Button("Play", buttons.LoadGameSettings);
        Button("Customize", buttons.LoadCustomizer);
        Button("Credits", buttons.LoadCredits);
        Button("Exit", buttons.ExitGame);
        Button("Reset", buttons.ResetALL);
        // The same six link buttons are built again in Credits.
        Links(buttons);
        Add<highscore>(Obj("highscore")).hiscore = Text("HighScore");
        Add<VersionInfo>(Obj("VersionInfo")).Version = Text("Version");
        var panel = Obj("UpdatePanel");
        Text("UpdateNotes", panel.transform, "What's new: snow map, candy bomb, chat commands");
        panel.SetActive(false);
        // The button is made with no action because UpdateInfo cannot be added until the object
        // exists; its UiButton is then given ShowUpdateInfo.
        var update = Add<UpdateInfo>(Button("UpdateInfo", null));
        update.UpIn = panel;
        update.GetComponent<UiButton>().onClick = update.ShowUpdateInfo;
        var mixer = Add<SoundMixerManager>(Obj("SoundMixerManager"));
        // audioMixer is a private field, so Field sets it; the static Mixer means volumes set by
        // the sliders persist across scene loads.
        Field(mixer, "audioMixer", Mixer);
        // Host's "slide MasterVolume 0.5" calls SetMasterVolume with 0.5.
        Slider("MasterVolume", mixer.SetMasterVolume);
        Slider("SoundFxVolume", mixer.SetSoundFXVolume);
        Slider("MusicVolume", mixer.SetMusicVolume);
    }

    static void Links(BaseButtons buttons)
    {
        Button("Website", buttons.OpenWell);
        Button("Instagram", buttons.OpenInsta);
        Button("Itch", buttons.OpenItch);
        Button("Discord", buttons.OpenDiscord);
        Button("GitHubProject", buttons.OpenGitHubProject);
        Button("GitHubProfile", buttons.OpenGitHubProfile);
    }

    public static void Customize()
    {
        var buttons = Add<BaseButtons>(Obj("BaseButtons"));
        Button("Back", buttons.LoadMainScreen);
        var mallow = Sprite("Mallow");
        Add<MallowColor>(mallow);
        Faces(Add<MallowFace>(Sprite("MallowFace", mallow.transform)));
        (string name, Color color)[] colors =
        {
            ("Classic", new Color(1f, 0f, 0f)), ("Burned", new Color(0.35f, 0.2f, 0.1f)), ("Raw", new Color(1f, 0.95f, 0.85f)),
            ("Frokified", new Color(0.4f, 0.8f, 0.3f)), ("Blueberry", new Color(0.35f, 0.45f, 0.95f)),
        };
        // Each of the five colours gets a picker object named after it, with an Image and a
        // ColorChanger holding the colour and its name.
        foreach (var (name, color) in colors)
        {
            var picker = Obj(name);
            Add<UnityEngine.UI.Image>(picker);
            var changer = Add<ColorChanger>(picker);
            changer.changerColor = color;
            changer.ColorName = name;
        }
        // Face ids run from 1 to 9 to match Face's 1-based table; each picker is named after its
        // face sprite, so id 1 makes "Neutral".
        for (int id = 1; id <= 9; id++)
        {
            var picker = Obj(Face(id).name);
            Add<UnityEngine.UI.Image>(picker);
            var changer = Add<FaceChanger>(picker);
            changer.changeFace = Face(id);
            changer.FaceName = Face(id).name;
            changer.FaceID = id;
        }
        Add<TellCustom>(Obj("TellCustom")).SText = Text("SkinName");
    }

    public static void NewGame()
    {
        var buttons = Add<BaseButtons>(Obj("BaseButtons"));
        var settings = Add<NewGameButtons>(Obj("NewGameButtons"));
        settings.Select_Map = Rect("MapSelector");
        settings.Select_Quality = Rect("QualitySelector");
        settings.Select_Speed = Rect("SpeedSelector");
        Button("Grass", settings.SelectMap_Grass);
        Button("Snow", settings.SelectMap_Snow);
        Button("High", settings.SelectQuality_high);
        Button("Low", settings.SelectQuality_low);
        Button("Fast", settings.SelectSpeed_fast);
        Button("Medium", settings.SelectSpeed_medium);
        Button("Slow", settings.SelectSpeed_slow);
        // StartGame is static, so it needs no NewGameButtons instance.
        Button("Start", NewGameButtons.StartGame);
        Button("Back", buttons.LoadMainScreen);
    }

    public static void Credits()
    {
        var buttons = Add<BaseButtons>(Obj("BaseButtons"));
        Button("Back", buttons.LoadMainScreen);
        Links(buttons);
    }

    /// <summary>
    /// The Loading text starts as "Loading.".
    /// </summary>
    public static void Loading() => Add<LoadManager>(Obj("LoadManager")).Loading = Text("Loading", null, "Loading.");
}
