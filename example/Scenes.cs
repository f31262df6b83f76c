using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene's objects in code, the way Unity builds them from the scene files: names,
/// tags, inspector fields and wired buttons. Missing art is a blank named Sprite, Material or
/// AudioClip.
/// </summary>
public static class Scenes
{
    static Transform canvas;

    public static void Register()
    {
        Engine.AddScene("FirstLoad", FirstLoad);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Loading", Loader<LoadScene>);
        Engine.AddScene("LoadLvMode", Loader<LoadLvMode>);
        Engine.AddScene("GameScene", () => Hunt(false));
        Engine.AddScene("LevelMode", () => Hunt(true));
    }

    static void FirstLoad()
    {
        Obj("AndroidObj").AddComponent<AndroidTool>();
        Obj("LorbetraPay").AddComponent<LorbetraPay>();
        Obj("JALRITIA_GameManager").AddComponent<JALRITIA_GameManager>();
        var notices = Obj("CN_NoticeManager");
        notices.AddComponent<Canvas>().sortingOrder = 100;
        var noticeManager = notices.AddComponent<CN_NoticeManager>();
        noticeManager.isDontDestroy = true;
        noticeManager.noticeDates = new[] { new NoticeDate { name = "CN_LimitTimeNotice", countDownTime = new CountDownTime(20) } };
        Engine.AddResource("CN_LimitTimeNotice", Gift("CN_LimitTimeNotice", null));
        var icon = Obj("CN_IconNotice");
        Bind(icon.AddComponent<CN_IconNotice>(), icon.transform);
        noticeManager.iconNotice = Engine.Prefab(icon);
        Obj("CN_PopManager").AddComponent<CN_PopManager>().isDontDestroy = true;
        var pop = Obj("CN_Pop");
        pop.AddComponent<Text>();
        pop.AddComponent<LackGoldsNotice>();
        Engine.AddResource("CN_Pop", pop);
        NewCanvas();
        var load = Obj("FirstLoad").AddComponent<FirstLoad>();
        load.progressBar = Ui<Slider>("rogressbar");
        load.progressAmount = Txt("progresstext", null, "0%");
    }

    static void Menu()
    {
        NewCanvas();
        var menu = Obj("Menu").AddComponent<Menu>();
        var skins = Obj("SkinsManager").AddComponent<SkinsManager>();
        var select = Img("selectLvBg").transform;
        Obj("AdObj", Btn("freeModeBt", null, select).transform);
        Btn("lvModeBt", null, select);
        Btn("closeModeSelectBt", null, select);
        var levels = Img("LevelsBg").transform;
        Img("Groups", levels);
        for (int i = 1; i <= 6; i++)
        {
            var level = Btn("lv" + i, null, levels);
            if (i > 1) Obj("AdObj", level.transform);
        }
        Btn("CloseLvBgBt", null, levels);
        Obj("lackPos", canvas);

        var shop = Img("shop").transform;
        Btn("closeShop", menu.CloseShop, shop);
        Btn("six", menu.SixYuan, shop);
        Btn("ten", menu.TenYuan, shop);
        Btn("twenty", menu.TwentyYuan, shop);
        Btn("fuHuoBi", menu.FuHuoBi, shop);
        Btn("OpenMoneyShop", null, shop);
        var moneyShop = Img("moneyShopUI", shop).transform;
        Txt("moneyShopGolds", moneyShop);
        Btn("CloseMoneyShop", null, moneyShop);
        moneyShop.gameObject.SetActive(false);
        var skinView = Img("skinViewBg", shop).transform;
        Txt("skinShopGolds", skinView);
        for (int i = 1; i <= 10; i++)
        {
            var skin = Btn("buyskin" + i + "Button", null, skinView).transform;
            typeof(SkinsManager).GetField("skin" + i + "bt").SetValue(skins, skin.gameObject);
            Obj("u" + i, skin);
            if (i != 3) Obj("AD" + (i < 3 ? i : i - 1), skin);
        }

        var lvUp = Img("LvUpBG").transform;
        Btn("closeLvUp", menu.CloseLvUop, lvUp);
        Btn("LvupGotoShop", null, lvUp);
        Txt("lviupMoney", lvUp);
        foreach (var (button, call, cost, level, ad) in new (string, UnityAction, string, string, string)[]
        {
            ("upHp", menu.UpHp, "hpt", "lvhp", "HPUPAdObj"),
            ("upThirsty", menu.UpThirsty, "tht", "lvthir", "ThirstinessUPAdObj"),
            ("upHug", menu.UpHug, "hugt", "lvhug", "HungryUPAdObj"),
            ("upEp", menu.UpEp, "ept", "lvep", "EnergyUPAdObj"),
        })
        {
            Obj(ad, Btn(button, call, lvUp).transform);
            Txt(cost, lvUp);
            Txt(level, lvUp);
        }

        Btn("start", menu.StartGame);
        Btn("shop", menu.OnShop);
        Btn("property", menu.PropertyRise);
        Btn("jiFen", menu.JiFenActCall);
        Btn("exit", menu.ExitGame);
        Btn("kefuobj", menu.KeFu).gameObject.SetActive(false);
        Btn("moregameobj", menu.MoreGame).gameObject.SetActive(false);
        var buyOk = Img("buyOk").gameObject;
        buyOk.AddComponent<LackGoldsNotice>();
        menu.buyOk = Engine.Prefab(buyOk);
        Gift("LimitTimeGift", canvas);
        Bind(menu);
        Bind(skins);
    }

    /// <summary>Loading and LoadLvMode: a bar, its percentage and the loader.</summary>
    static void Loader<T>() where T : MonoBehaviour, new()
    {
        NewCanvas();
        Ui<Slider>("rogressbar");
        Txt("progresstext", null, "0%");
        Obj(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>GameScene, or LevelMode: the same world without the tasks, with the level's goal.</summary>
    static void Hunt(bool levelMode)
    {
        NewCanvas();
        var player = Obj("Player", null, "Player");
        var move = player.AddComponent<Move>();
        player.AddComponent<Animator>().states = States(("atk", "atk"), ("jump", "jump"), ("eat", "eat"), ("creep", "creep"), ("run", "run"), ("walk", "walk"));
        player.AddComponent<AudioSource>();
        Box(player, new Vector3(1, 2, 1), false).center = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        var model = Obj("model", player.transform);
        model.AddComponent<SkinnedMeshRenderer>();
        Bind(model.AddComponent<ChangeSkin>());
        var weapon = Obj("weapon", player.transform);
        weapon.transform.localPosition = new Vector3(0, 1, 1.5f);
        Box(weapon, Vector3.one, true);
        weapon.AddComponent<AudioSource>();
        Bind(weapon.AddComponent<Battle>());
        weapon.SetActive(false);
        player.AddComponent<Swing>().weapon = weapon;
        move.StartPos = new[] { -10f, 0f, 10f }.Select(x => Place(Obj("StartPos"), x, 0.1f, 0)).ToArray();

        var hug = Img("hug", null, "hug");
        var thr = Img("thr", null, "thr");
        Img("hp", null, "hp");
        Img("ep", null, "ep");
        var drink = Img("drink", null, "drinkbar").gameObject.AddComponent<DrinkListener>();
        drink.drinkBar = Img("drinkBar", drink.transform);
        drink.thrProgress = thr;
        foreach (var name in new[] { "HpAdd", "ThrAdd", "HugAdd" }) Btn(name).tag = name;
        foreach (var name in new[] { "runButton", "jumpButton", "creepButton", "atkButton", "eatButton" }) Img(name);
        move.eatProgressBar = Img("eatProgressBar", null, "eatprogress");

        var items = Obj("GameManager").AddComponent<Items>();
        Txt("lvtext");
        Ui<Slider>("exp");
        Txt("expaddtext");
        Btn("pause", move.Pause);
        var pause = Img("PauseBG").transform;
        Btn("resume", move.Resume, pause);
        Btn("menu", move.BackToMenu, pause);
        move.soundBTImage = Btn("sound", move.SoundControll, pause).image;
        var die = Img("diePic").transform;
        Btn("revive", move.UseFHB, die);
        Btn("back", items.BackToMenu, die);
        Btn("restart", items.ReStart, die);
        items.credittxt = Txt("credittxt", die);
        items.credittxt.transform.localScale = Vector3.zero;
        Bind(move);
        var notice = Obj("HugThirsNotice").AddComponent<HugThirsNotice>();
        notice.hugBar = hug;
        notice.thrBar = thr;
        Bind(notice);
        Txt("hint").gameObject.AddComponent<FontsAlpha>();

        Place(Box(Obj("wc1"), new Vector3(10, 2, 10), true).gameObject, 40, 0, 40);
        Place(Box(Obj("wc2"), new Vector3(10, 2, 10), true).gameObject, -40, 0, 40);
        Box(Obj("ground"), new Vector3(2000, 1, 2000), false).center = new Vector3(0, -0.5f, 0);
        var camera = Place(Obj("Main Camera", null, "MainCamera"), 0, 5, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<WASD>();

        var hit = Obj("hitText");
        hit.AddComponent<Text>().text = "-20";
        hit.AddComponent<Billboad>();
        Engine.Prefab(hit);
        var spawn = Obj("RandomSpawn").AddComponent<RandomSpawn>();
        spawn.bear = Animal<AnimalHP, Detect>("bear", hit);
        spawn.pig = Animal<Pig, DetPig>("pig", hit);
        spawn.wolf = Animal<Wolf, DectWolf>("wolf", hit);
        spawn.goat = Animal<Goat, DectGoat>("goat", hit);
        spawn.bull = Animal<Bull, DectBull>("bull", hit);
        spawn.dear = Animal<Dear, DectDear>("dear", hit);

        if (levelMode)
        {
            Obj("LevelModeTarget").AddComponent<LevelModeTarget>();
            var final = Obj("LvFinal").AddComponent<LvFinal>();
            Txt("taskNotice");
            var state = Img("MissionState").transform;
            Txt("taskStateTextOk", state).transform.localScale = Vector3.zero;
            Txt("taskStateTextFail", state).transform.localScale = Vector3.zero;
            Txt("taskOverGetText", state);
            Btn("restartLvModeBt", final.Restart, state);
            Btn("backLvModeMenu", final.BackToMenu, state);
            return;
        }
        var slot = Obj("sonPos", canvas);
        Obj("GenerateTasks").AddComponent<GenerateTasks>().sonPos = slot;
        Btn("TaskAdBtn").gameObject.AddComponent<TaskAdBtn>().taskTrans = new[] { slot.transform };
        for (int n = 1; n <= 7; n++)
        {
            var task = Obj("task" + n);
            task.AddComponent(typeof(Task1).Assembly.GetType("Task" + n));
            Txt("time", Txt("count", Obj("panel", task.transform).transform).transform);
            Img("TaskFinished", task.transform);
            Txt("finsishText2", task.transform);
            Engine.AddResource("task" + n, task);
        }
    }

    /// <summary>An animal prefab: its script, animator, box and body, hit label spot and eating zone.</summary>
    static GameObject Animal<TAnimal, TZone>(string kind, GameObject hit) where TAnimal : MonoBehaviour, new() where TZone : MonoBehaviour, new()
    {
        var animal = Obj(kind, null, kind);
        float reach = ((dynamic)animal.AddComponent<TAnimal>()).distance;
        animal.AddComponent<Animator>().states = States(("die", "die"), (kind + "atk", "attack"), ("run", "run"), ("walk", "walk"));
        Box(animal, new Vector3(2, 1.5f, 2), false).center = new Vector3(0, 0.75f, 0);
        animal.AddComponent<Rigidbody>();
        animal.AddComponent<AnimalDieLogic>();
        Obj("HitMove", animal.transform).AddComponent<HitMove>().hitPref = hit;
        var zone = Obj("zone", animal.transform);
        // Sized so that a player (1 wide) touching any part of it stands within the animal's eating reach.
        float side = 1.4f * reach - 1;
        Box(zone, new Vector3(side, 2, side), true).center = new Vector3(0, 1, 0);
        zone.AddComponent<TZone>();
        return Engine.Prefab(animal);
    }

    /// <summary>A JALRITIA_LimitTime gift: clock and gift button, and its window with the buy buttons.</summary>
    static GameObject Gift(string name, Transform parent)
    {
        var root = Obj(name, parent);
        var gift = root.AddComponent<JALRITIA_LimitTime>();
        gift.MinuteTimer = 1;
        Txt("m_ClockText", root.transform);
        Btn("GiftBtn", null, root.transform);
        Bind(gift, Obj("ShowGiftUI", root.transform).transform);
        return root;
    }

    static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        if (tag != null) go.tag = tag;
        return go;
    }

    static GameObject Place(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static void NewCanvas() => canvas = Obj("Canvas").AddComponent<Canvas>().transform;

    static T Ui<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent ?? canvas).AddComponent<T>();

    static Text Txt(string name, Transform parent = null, string text = "")
    {
        var t = Ui<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent = null, string tag = null)
    {
        var image = Ui<Image>(name, parent);
        if (tag != null) image.tag = tag;
        return image;
    }

    static Button Btn(string name, UnityAction onClick = null, Transform parent = null)
    {
        var button = Img(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static List<(string, string)> States(params (string, string)[] states) => states.ToList();

    /// <summary>
    /// Fills the script's empty public fields as the inspector would: with the object named like
    /// the field in the same tree (made under <paramref name="under"/> when missing), or blank art.
    /// </summary>
    static void Bind(MonoBehaviour script, Transform under = null)
    {
        under ??= canvas;
        Transform root = under;
        while (root.parent != null) root = root.parent;
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (field.GetValue(script) is Object set && set) continue;
            if (type == typeof(Sprite)) field.SetValue(script, new Sprite(field.Name));
            else if (type == typeof(Material)) field.SetValue(script, new Material(field.Name));
            else if (type == typeof(AudioClip)) field.SetValue(script, new AudioClip(field.Name));
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                bool ui = type == typeof(GameObject) || typeof(Graphic).IsAssignableFrom(type) || type == typeof(Button) || type == typeof(Slider);
                var go = Find(root, field.Name) ?? Obj(field.Name, ui ? under : script.transform);
                if (type == typeof(Button) && !go.GetComponent<Image>()) go.AddComponent<Image>();
                field.SetValue(script, type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type));
            }
        }
    }

    static GameObject Find(Transform t, string name)
    {
        if (t.name == name) return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            var found = Find(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }
}

/// <summary>
/// Plays the attack clip's part: the weapon's box reaches out while the player's animator is in
/// its atk state.
/// </summary>
public class Swing : MonoBehaviour
{
    public GameObject weapon;

    void Update() => weapon.SetActive(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("atk"));
}
