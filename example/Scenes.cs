// Host example: builds the scenes the scripts expect (named objects, components, wired fields and buttons), as Unity's scene files would.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name and prefab path prefix to the method that builds it. Scene builders
    /// take no argument, and prefab builders take a name.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("LOGO", Logo);
        Engine.RegisterScene("GameStart", GameStart);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Story", Story);
        Engine.RegisterScene("GameMain", GameMain);
        Engine.RegisterScene("NoviceTeaching", NoviceTeaching);
        Engine.RegisterScene("ToWork", ToWork);
        // map runs from 0 to 4, so Level0 through Level4 all share the one Level builder.
        for (int map = 0; map < 5; map++)
            Engine.RegisterScene("Level" + map, Level);
        Engine.RegisterPrefab("Prefab/BagGift/", BagGift);
        Engine.RegisterPrefab("Prefab/PackGift/", PackGift);
        Engine.RegisterPrefab("Prefab/Register/End/", EndAnimation);
        Engine.RegisterPrefab("Prefab/ToWork/", ToWorkPrefab);
        // Three prefab folders share Effect and differ only in the script their picture carries.
        Engine.RegisterPrefab("Prefab/Map/", Effect<UnLock>);
        Engine.RegisterPrefab("Prefab/PhotoAnim/", Effect<PhotoAnim>);
        Engine.RegisterPrefab("Prefab/Writter/", Effect<Writter>);
    }

    // ---------- helpers ----------

    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // Without a parent the object stays at the root.
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the new object.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// The text starts as given, or empty by default.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button whose onClick calls target.method(arg), as the scene wires it (no call when target is null).</summary>
    static Button Btn(string name, Transform parent, Object target, string method, object arg = null)
    {
        var go = Obj(name, parent);
        // Every button gets an Image on the same object before its Button.
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        // When arg is null the listener stores no argument, and Invoke then calls the method with
        // none.
        if (target != null)
            button.onClick.AddPersistentListener(target, method, arg);
        return button;
    }

    /// <summary>
    /// The sprite carries only a name.
    /// </summary>
    static Sprite Pic(string name) => new Sprite { name = name };

    /// <summary>An unlock effect, photo animation or diary: a blank picture with the script whose animation event removes it.</summary>
    static GameObject Effect<T>(string name) where T : Component
    {
        var effect = new GameObject(name);
        effect.AddComponent<Image>().sprite = Pic(name);
        // T is the only script on the effect besides its Image.
        effect.AddComponent<T>();
        return effect;
    }

    /// <summary>A trigger box of that size at a local position.</summary>
    static BoxCollider2D Box(GameObject go, float x, float y, float width, float height)
    {
        // Position is set before the collider is added. For example, Box(go, 1, 2, 3, 4) puts go
        // at (1, 2, 0) with a 3 by 4 box.
        go.transform.localPosition = new Vector3(x, y);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // ---------- the start scenes ----------

    static void Logo()
    {
        var canvas = Obj("Canvas");
        // The Logo canvas carries both scripts its buttons call: Logo calls ChooseScenes and
        // NextScene calls FirstOpen.
        var first = canvas.AddComponent<FirstOpen>();
        var choose = canvas.AddComponent<ChooseScenes>();
        var singleton = Obj("Singleton").AddComponent<Singleton>();
        // SingletonObject is made through BuildAsset rather than placed in the scene.
        singleton.SingletonObject = Engine.BuildAsset(() => new GameObject("SingletonObject"));
        Btn("Logo", canvas.transform, choose, nameof(ChooseScenes.LogoGoToGameStart));
        Btn("NextScene", canvas.transform, first, nameof(FirstOpen.GoToNextScene));
    }

    static void GameStart()
    {
        var canvas = Obj("Canvas");
        // ChooseScenes serves the three main buttons, while GameSetting serves the three buttons
        // under the Setting menu.
        var choose = canvas.AddComponent<ChooseScenes>();
        var setting = canvas.AddComponent<GameSetting>();
        Btn("StartGame", canvas.transform, choose, nameof(ChooseScenes.GameStartGoToGameMain));
        Btn("Story", canvas.transform, choose, nameof(ChooseScenes.GoToAnimation));
        Btn("Tutorial", canvas.transform, choose, nameof(ChooseScenes.GoToGameNoviceTeaching));
        var menu = Obj("Setting", canvas.transform);
        Btn("SettingStory", menu.transform, setting, nameof(GameSetting.GoToAnimation));
        Btn("SettingTutorial", menu.transform, setting, nameof(GameSetting.GoToNoviceTeaching));
        Btn("DeleteData", menu.transform, setting, nameof(GameSetting.DeleteData));
    }

    static void Loading()
    {
        var canvas = Obj("Canvas");
        // The Loading canvas carries Loading, an AudioSource and LoagingEnter. LoagingEnter's Text
        // and Entering are two separate labels.
        canvas.AddComponent<Loading>();
        canvas.AddComponent<AudioSource>();
        var enter = canvas.AddComponent<LoagingEnter>();
        enter.Text = Label("Text", canvas.transform, "進入").gameObject;
        enter.Entering = Label("Entering", canvas.transform, "Loading...").gameObject;
    }

    static void Story()
    {
        var canvas = Obj("Canvas");
        var choose = canvas.AddComponent<ChooseScenes>();
        // Next calls the same GoToGameNoviceTeaching that GameStart's Tutorial button uses.
        Btn("Next", canvas.transform, choose, nameof(ChooseScenes.GoToGameNoviceTeaching));
    }
}
