// The host's part of Unity: it builds the objects of the four scenes the game loads, as the
// engine would from the scene files that are not here. It holds no game rules.
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers the scene builders; call after EngineLoop.Reset.</summary>
    public static void Register()
    {
        SceneManager.RegisterScene(SceneIndex.BootScene, "Boot", BuildBoot);
        SceneManager.RegisterScene(SceneIndex.EmptyScene, "Empty", () => { });
        SceneManager.RegisterScene(SceneIndex.MainScene, "Main", BuildMain);
        SceneManager.RegisterScene(SceneIndex.Battle, "Battle", BuildBattle);
    }

    /// <summary>Registers the scenes and loads the boot scene, as a start of the game does.</summary>
    public static void Boot()
    {
        Register();
        SceneManager.LoadNow(SceneIndex.BootScene);
    }

    static GameObject Persistent(string name, params System.Type[] components)
    {
        GameObject go = Prefab.Create(name, null, components);
        Object.DontDestroyOnLoad(go);
        return go;
    }

    static void BuildBoot()
    {
        Persistent("ConfigDataManager", typeof(ConfigDataManager));
        Persistent("DataManager", typeof(DataManager));
        Persistent("GameManager", typeof(GameManager));
        AudioManager audio = Persistent("AudioManager", typeof(AudioManager)).GetComponent<AudioManager>();
        audio.sounds = System.Array.ConvertAll((MenuSoundIndex[])System.Enum.GetValues(typeof(MenuSoundIndex)),
            i => new MenuSound { soundIndex = i, clip = Resources.Load<AudioClip>("Sound/" + i) });
        audio.musics = System.Array.ConvertAll((MusicIndex[])System.Enum.GetValues(typeof(MusicIndex)),
            i => new Music { musicIndex = i, clip = Resources.Load<AudioClip>("Music/" + i) });
        Persistent("AdsManager", typeof(AdsManager));
        Persistent("TrackingManager", typeof(TrackingManager));
        Persistent("ShopManager", typeof(ShopManager));
        Persistent("GiftCodeManager", typeof(GiftCodeManager));
        Persistent("ViewManager", typeof(ViewManager));
        GameObject dialogs = Persistent("DialogManager", typeof(DialogManager));
        GameObject pool = new GameObject("DialogPool");
        pool.SetActive(false);
        pool.transform.SetParent(dialogs.transform);
        SpawnPool spawnPool = pool.AddComponent<SpawnPool>();
        spawnPool.poolName = "DialogManager";
        spawnPool.resourcesFolder = "Dialogs";
        pool.SetActive(true);
        Persistent("GlobalGUI", typeof(GlobalGUI));
        Prefab.Create("BootGameManager", null, typeof(BootGameManager));
    }

    static void BuildMain()
    {
        Prefab.Create("UI2DManager", null, typeof(UI2DManager));
    }

    static void BuildBattle()
    {
        GameObject camera = Prefab.Create("Main Camera", null, typeof(Camera), typeof(CameraFxHandle));
        camera.tag = "MainCamera";
        Prefab.Create("CameraShake", camera.transform, typeof(CameraShake));
        InGameGUI gui = Prefab.Create("InGameGUI", null, typeof(InGameGUI)).GetComponent<InGameGUI>();
        // Each combo counter sits in its own panel, shown while a combo runs.
        foreach (Text combo in new[] { gui.ComboTextP1, gui.ComboTextP2 })
        {
            GameObject panel = new GameObject(combo.name + "Panel");
            panel.transform.SetParent(gui.transform);
            combo.transform.SetParent(panel.transform);
            panel.SetActive(false);
        }
        // The banners and buttons wait hidden until the match shows them; "ready" and "KO" pop in
        // from zero.
        gui.readyImg.localScale = gui.koImg.localScale = Vector3.zero;
        foreach (Transform banner in new[] { gui.fightImg, gui.koImg, gui.winImg, gui.loseImg }) banner.gameObject.SetActive(false);
        gui.menuBtn.SetActive(false);
        gui.pushBtn.SetActive(false);
        Prefab.Create("InGameManager", null, typeof(InGameManager));
    }
}
