// The host example's scenes: builds in code the objects that the scenes the scripts load hold
// ("loading", "003", "World00", "GameOver") and wires the buttons a scene would wire. Art is a
// blank placeholder; README.md lists the names and places a player needs.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code: Register ties four scene names to builder methods, and each
/// builder creates GameObjects that carry the components and fields the game's scripts read, then
/// wires button clicks to those scripts' methods. Small helpers (Obj, Child, UI, Btn, Panel, Grid)
/// do the creating, so names, layers and sizes stay uniform from scene to scene. World must run
/// Templates before any builder that reads orgBtn or scutOrg. Objects passed to Host.KeepOut serve
/// as templates, not as scene objects. JoystickRest is shared with Shell, which measures joystick
/// drags from it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Where the joystick rests on screen. Hud places MUWAY here and Shell adds a drag's offsets to
    /// it, so "drag 30 -20" presses at (180, 130). Changing it moves both together.
    /// </summary>
    public static Vector2 JoystickRest = new Vector2(150, 150);
    /// <summary>
    /// Filled by Templates and null until then. Shop, Cooking, Refining, Workstation and Menu read
    /// their Button components.
    /// </summary>
    static GameObject orgBtn, scutOrg;

    /// <summary>
    /// Maps each scene name given to Host.Open, or loaded by a script, to the method that builds
    /// that scene. "loading" gets only an object that holds the Loading script.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("loading", () => new GameObject("Loading").AddComponent<Loading>());
        Host.RegisterScene("003", Title);
        Host.RegisterScene("World00", World);
        Host.RegisterScene("GameOver", GameOver);
    }

    /// <summary>
    /// The x and y values are a position that is set before parenting. A null parent leaves the
    /// object at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, int layer)
    {
        var g = new GameObject(name);
        g.layer = layer;
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null)
            g.transform.SetParent(parent);
        return g;
    }

    // A child at its parent's place, on its parent's layer, as in a prefab.
    static GameObject Child(GameObject parent, string name)
    {
        // Child copies the parent's layer, so fighter children such as the weapons must reset
        // theirs afterwards, as Weapons does.
        Vector3 p = parent.transform.position;
        return Obj(name, parent.transform, p.x, p.y, parent.layer);
    }

    /// <summary>
    /// The SpriteRenderer is attached before T, so it is already on the object when T is added. T
    /// need not be a script: World also passes Rigidbody2D and colliders.
    /// </summary>
    static T Rendered<T>(GameObject g) where T : Component, new()
    {
        g.AddComponent<SpriteRenderer>();
        return g.AddComponent<T>();
    }

    static T Box<T>(GameObject g, float size, bool trigger) where T : Collider2D, new()
    {
        // Makes a square collider, size by size, so size 2 gives a 2 by 2 box.
        var c = g.AddComponent<T>();
        c.size = new Vector2(size, size);
        c.isTrigger = trigger;
        return c;
    }

    static void Bars(GameObject g)
    {
        // Adds "back" and then "BLOOD", both at the parent's place and layer. Trees, rocks,
        // rabbits, stations and zombies get them.
        Child(g, "back").AddComponent<SpriteRenderer>();
        Child(g, "BLOOD").AddComponent<SpriteRenderer>();
    }

    static GameObject UI(string name, Transform parent, float w, float h)
    {
        // The object gets a RectTransform of width w and height h, but no position and no layer.
        // Holders that only group children are built 0 by 0.
        var g = new GameObject(name);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        if (parent != null)
            g.transform.SetParent(parent);
        return g;
    }

    static Text Label(string name, Transform parent, string text)
    {
        // Every label is 200 by 30.
        var t = UI(name, parent, 200, 30).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, string label, UnityAction click)
    {
        // The label becomes a child named "Text", which Title, Shop and Menu later reach with
        // FindChild("Text"). A null click adds no listener.
        var g = UI(name, parent, 100, 30);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        if (click != null)
            b.onClick.AddListener(click);
        Label("Text", g.transform, label);
        return b;
    }

    static Transform Grid(string name, Transform parent)
    {
        // Only the width of 400 is set. The height is 0 and the GridLayoutGroup's cell size is
        // left as it is.
        var g = UI(name, parent, 400, 0);
        g.AddComponent<GridLayoutGroup>();
        return g.transform;
    }

    static GameObject Panel(string name, Transform parent)
    {
        // A panel is 80% of the screen each way, for example 800 by 480 on a 1000 by 600 screen,
        // and AutoUI gets the same 0.8 as Rate. It starts inactive, so it shows nothing until a
        // button or script turns it on.
        var g = UI(name, parent, Screen.width * 0.8f, Screen.height * 0.8f);
        g.AddComponent<AutoUI>().Rate = 0.8f;
        g.SetActive(false);
        return g;
    }

    // The close button of a panel that paused the game.
    static void Close(string name, GameObject panel)
    {
        // Hides the panel first, then resumes the game. GameContinue is called on the TimeCtrl
        // class, so this button needs no TimeCtrl object.
        Btn(name, panel.transform, "关闭", () => { panel.SetActive(false); TimeCtrl.GameContinue(); });
    }

    // OrgBTN and ScutORG: an Image, a Button and a child "Text", kept out of the scene as prefabs are.
    static void Templates()
    {
        // Built with no parent and no click. Btn still gives each one its "Text" child.
        orgBtn = Btn("OrgBTN", null, "", null).gameObject;
        scutOrg = Btn("ScutORG", null, "", null).gameObject;
        Host.KeepOut(orgBtn);
        Host.KeepOut(scutOrg);
    }

    static void MessageBoxUI(Transform canvas)
    {
        // The names "Box" and "Msg" matter: Shell.Report looks up "Box" and its "Msg" child to
        // print the message text.
        var mb = UI("MessageBox", canvas, 0, 0).AddComponent<MessageBox>();
        mb.Box = UI("Box", mb.transform, 400, 200);
        mb.Msg = Label("Msg", mb.Box.transform, "");
        mb.OK = Btn("OK", mb.Box.transform, "确定", null);
        // The box starts hidden until a script shows it.
        mb.Box.SetActive(false);
    }

    static void Lang(Text target, int id)
    {
        // SetLang sits on the label's own object, with Target pointing back at that label and id
        // passed as given.
        var s = target.gameObject.AddComponent<SetLang>();
        s.Target = target;
        s.id = id;
    }

    static void Title()
    {
        // A parentless, screen-sized canvas that holds every Title object.
        var canvas = UI("Canvas", null, Screen.width, Screen.height).transform;
        MessageBoxUI(canvas);
        // The button text is left empty here. SetLang gets the "Text" child with id 1, 2 or 3 for
        // the three buttons.
        Lang(Btn("NewGameBtn", canvas, "", null).transform.FindChild("Text").GetComponent<Text>(), 1);
        Lang(Btn("ContinueBtn", canvas, "", null).transform.FindChild("Text").GetComponent<Text>(), 2);
        var sound = UI("Sound", canvas, 40, 40).AddComponent<SoundCtrl>();
        sound.img = sound.gameObject.AddComponent<Image>();
        // These sprites exist only by name, so Shell's show command reports "image On" or "image
        // Off". The image starts on On.
        sound.On = new Sprite { name = "On" };
        sound.Off = new Sprite { name = "Off" };
        sound.img.sprite = sound.On;
        sound.versiontext = Label("Version", canvas, "");
        // The click calls UI_VolumeCtrl on the SoundCtrl built above, so that object must exist
        // before this line.
        Lang(Btn("SoundBtn", canvas, "", sound.UI_VolumeCtrl).transform.FindChild("Text").GetComponent<Text>(), 3);

        // The continue panel holds UI_loadScene beside UI_Continue. Its "NoSave" child (uc.gb)
        // starts hidden, and NoSaveClose hides the whole panel, not just that child.
        var cont = UI("ContinuePanel", canvas, 400, 200);
        cont.AddComponent<UI_loadScene>();
        var uc = cont.AddComponent<UI_Continue>();
        uc.gb = UI("NoSave", cont.transform, 400, 200);
        Label("NoSaveText", uc.gb.transform, "没有找到存档。");
        Btn("NoSaveClose", uc.gb.transform, "返回", () => cont.SetActive(false));
        uc.gb.SetActive(false);
        cont.SetActive(false);
        // ContinueBtn was made without a click, so this listener, added by a name search once the
        // panel exists, is its only one, and it only opens the panel.
        GameObject.Find("ContinueBtn").GetComponent<Button>().onClick.AddListener(() => cont.SetActive(true));

        var form = UI("NewGamePanel", canvas, Screen.width, Screen.height);
        form.AddComponent<UI_loadScene>();
        var ng = form.AddComponent<UI_NewGame>();
        // For each letter this makes a minus button, a label that starts at "1" and a plus button,
        // all named from the letter: "a" gives "spam", "spa" and "spap". None of them gets a
        // listener here.
        foreach (string s in new[] { "s", "a", "e", "c", "i", "l" })
        {
            Btn("sp" + s + "m", form.transform, "-", null);
            Label("sp" + s, form.transform, "1");
            Btn("sp" + s + "p", form.transform, "+", null);
        }
        ng.sptext = Label("SpText", form.transform, "");
        Label("ND", form.transform, "");
        // JD, ZC and KN get no listener here.
        Btn("JD", form.transform, "简单", null);
        Btn("ZC", form.transform, "正常", null);
        Btn("KN", form.transform, "困难", null);
        ng.IF = UI("IF", form.transform, 200, 30).AddComponent<InputField>();
        // Only StartBtn is wired, to ng.NewGame. The input field ng.IF is a plain 200 by 30
        // object.
        Btn("StartBtn", form.transform, "开始游戏", ng.NewGame);
        Btn("NewGameClose", form.transform, "返回", () => form.SetActive(false));
        form.SetActive(false);
        // As with Continue, the form starts hidden and NewGameBtn only shows it.
        GameObject.Find("NewGameBtn").GetComponent<Button>().onClick.AddListener(() => form.SetActive(true));
    }

    static void GameOver()
    {
        var canvas = UI("Canvas", null, Screen.width, Screen.height).transform;
        Label("GameOverText", canvas, "你死了");
        var load = UI("Back", canvas, 0, 0).AddComponent<UI_loadScene>();
        // Goes back to scene "003", the scene Title builds, through LoadSenneWithRestData on the
        // UI_loadScene made above.
        Btn("BackBtn", canvas, "返回标题", () => load.LoadSenneWithRestData("003"));
    }

    static void World()
    {
        // The player starts at (16, 16). The camera sits over that point at z -1.
        Player(16, 16);
        var cam = Obj("Main Camera", null, 16, 16, 0);
        cam.transform.position = new Vector3(16, 16, -1);
        cam.AddComponent<Camera>();
        var light = Obj("Light", null, 0, 0, 0);
        light.AddComponent<Light>();
        light.AddComponent<World_Light>();
        // The tile template has no parent and is kept out. BuildMap gets it as BasicCraft,
        // together with an empty "Tiles" object as BuildingOBJ.
        var tile = new GameObject("Tile");
        tile.AddComponent<SpriteRenderer>();
        Host.KeepOut(tile);
        var map = Obj("Map", null, 0, 0, 0).AddComponent<BuildMap>();
        map.BasicCraft = tile;
        map.BuildingOBJ = Obj("Tiles", null, 0, 0, 0);

        // The tree, rock, grass and rabbit each sit four units from the player's start, one to
        // each side: (20,16), (16,20), (12,16) and (16,12). They use layers 12, 14, 13 and 15.
        var tree = Obj("Tree", null, 20, 16, 12);
        Rendered<PolygonCollider2D>(tree);
        tree.AddComponent<TreeX>();
        Bars(tree);
        Child(tree, "Shadow").AddComponent<SpriteRenderer>();
        var rock = Obj("Rock", null, 16, 20, 14);
        Rendered<PolygonCollider2D>(rock);
        rock.AddComponent<MAP_ROCK>().itemid = 1;
        Bars(rock);
        Child(rock, "Shadow").AddComponent<SpriteRenderer>();
        var grass = Obj("Grass", null, 12, 16, 13);
        Rendered<BoxCollider2D>(grass);
        grass.AddComponent<Grass>();
        Child(grass, "Shadow").AddComponent<SpriteRenderer>();
        var rabbit = Obj("Rabbit", null, 16, 12, 15);
        // Here Rendered adds a renderer and a Rigidbody2D. The box collider follows, and AI_AML
        // gets MaxHealth 5.
        Rendered<Rigidbody2D>(rabbit);
        rabbit.AddComponent<BoxCollider2D>();
        rabbit.AddComponent<AI_AML>().MaxHealth = 5;
        Bars(rabbit);
        // Two pickups, both of Itemtype 2, with ItemIDs 0 and 1, placed at (13,19) and (19,13).
        Pickup("Book", 13, 19, 2, 0);
        Pickup("Torch", 19, 13, 2, 1);

        var canvas = UI("Canvas", null, Screen.width, Screen.height).transform;
        // Must run before Shop, Cooking, Refining, Workstation and Menu, which read orgBtn or
        // scutOrg.
        Templates();
        var shop = Shop(canvas);
        var keeper = Obj("Shopkeeper", null, 24, 16, 0);
        // The shopkeeper, bench and bed get 2 by 2 trigger boxes, while the house gets a solid 3
        // by 3 box.
        Box<BoxCollider2D>(keeper, 2, true);
        var ns = Rendered<NPC_SHOP>(keeper);
        ns.Shop = Resources.Load<TextAsset>("DATA/SHOP");
        ns.showUI = shop;
        // Each UI_Show-based object here gets its own UnityEvent. The shopkeeper's and the bed's
        // have no listeners.
        ns.es = new UnityEvent();
        Child(keeper, "Text").AddComponent<TextMesh>();
        // The stove sits at (24,20) and the refinery at (24,12). Both of their panels are built
        // under one "MUUI" object that carries both UI_COOK and UI_Factory.
        var cook = Station<NPC_COOK>("Stove", 24, 20);
        var fact = Station<NPC_FACTORY>("Refinery", 24, 12);
        var muui = UI("MUUI", canvas, 0, 0);
        cook.showUI = Cooking(muui.AddComponent<UI_COOK>(), muui.transform);
        fact.showUI = Refining(muui.AddComponent<UI_Factory>(), muui.transform);
        var ws = Workstation(canvas);
        var bench = Obj("Workbench", null, 28, 16, 0);
        Box<BoxCollider2D>(bench, 2, true);
        var bs = Rendered<UI_Show>(bench);
        // Workstation returns the script, so its panel is found by the child name "WorkPanel". The
        // bench's event runs Update_build and then Update_Item, in the order they were added.
        bs.showUI = ws.transform.FindChild("WorkPanel").gameObject;
        bs.es = new UnityEvent();
        bs.es.AddListener(ws.Update_build);
        bs.es.AddListener(ws.Update_Item);
        var bed = Obj("Bed", null, 28, 20, 0);
        Box<BoxCollider2D>(bed, 2, true);
        var sleep = Sleep(canvas);
        var bd = Rendered<UI_Show>(bed);
        bd.showUI = sleep.sleepui;
        bd.es = new UnityEvent();
        // The two doors point at each other. DoorA sends the player to DoorB and needs Face.down;
        // DoorB, at (40,40), sends the player back with Noface set.
        var doorA = Door("DoorA", 28, 12);
        var doorB = Door("DoorB", 40, 40);
        doorA.Target = doorB.transform;
        doorA.FaceRequied = Face.down;
        doorB.Target = doorA.transform;
        doorB.Noface = true;
        var house = Obj("House", null, 32, 20, 0);
        Box<BoxCollider2D>(house, 3, false);
        Rendered<NPC_SWITCH>(house).Switch_ID = 1;
        Child(house, "Roof").AddComponent<SpriteRenderer>();
        // Each spawner holds a kept-out template that Human or Zombie built for this World, with
        // Full set to 2 and 3.
        Spawner("HumanSpawner", 40, 4, Human(), 2);
        Spawner("ZombieSpawner", 16, 40, Zombie(), 3);

        // These run last. MessageBoxUI adds this scene's own "Box", which Shell.Report reads.
        Menu(canvas);
        Hud(canvas);
        MessageBoxUI(canvas);
    }

    static void Player(float x, float y)
    {
        // The player is named "PL" and is on layer 8. Its children are added in this order: Text,
        // AMMOR, HELMET, HEAD, ROIT and AEX (from Weapons), AS and Fire.
        var pl = Obj("PL", null, x, y, 8);
        Rendered<PL>(pl);
        pl.AddComponent<Rigidbody2D>();
        pl.AddComponent<BoxCollider2D>();
        Child(pl, "Text").AddComponent<TextMesh>();
        Child(pl, "AMMOR").AddComponent<SpriteRenderer>();
        Child(pl, "HELMET").AddComponent<SpriteRenderer>();
        Child(pl, "HEAD").AddComponent<SpriteRenderer>();
        Weapons(pl);
        Child(pl, "AS").AddComponent<AudioSource>();
        Child(pl, "Fire").AddComponent<SpriteRenderer>();
    }

    // ROIT thrusts (its trigger is on while the Animator plays), AEX swings round. Hitboxes are on
    // layer 0: the scripts read the fighters' layers (8, 9, 11) from their bodies only.
    static void Weapons(GameObject g)
    {
        // Layer 0 overrides the fighter's layer that Child copied.
        var roit = Child(g, "ROIT");
        roit.layer = 0;
        Rendered<RoitAtk>(roit);
        roit.AddComponent<Animator>();
        roit.AddComponent<AudioSource>();
        Box<BoxCollider2D>(roit, 2.2f, true).enabled = false;
        var aex = Child(g, "AEX");
        aex.layer = 0;
        Rendered<Aex>(aex);
        aex.AddComponent<AudioSource>();
        // AEX has no Animator, so nothing in this file turns on its size-4 polygon.
        Box<PolygonCollider2D>(aex, 4, true).enabled = false;
    }

    static GameObject Human()
    {
        // A template built at (0,0) with no parent, on layer 9, and kept out at the end.
        var h = Obj("Human", null, 0, 0, 9);
        Rendered<Rigidbody2D>(h);
        h.AddComponent<BoxCollider2D>();
        var ai = h.AddComponent<AI_HUMAN>();
        ai.Friendly = true;
        ai.weapon_id = 3;
        ai.headid = 1;
        ai.bodycolor = Color.white;
        // The children come in this order: back, then ROIT and AEX, then BLOOD, AMMOR, HAMMER,
        // HEAD and AS. Bars is not used here because back and BLOOD are split around the weapons.
        Child(h, "back").AddComponent<SpriteRenderer>();
        Weapons(h);
        Child(h, "BLOOD").AddComponent<SpriteRenderer>();
        Child(h, "AMMOR").AddComponent<SpriteRenderer>();
        Child(h, "HAMMER").AddComponent<SpriteRenderer>();
        Child(h, "HEAD").AddComponent<SpriteRenderer>();
        Child(h, "AS").AddComponent<AudioSource>();
        Host.KeepOut(h);
        return h;
    }

    static GameObject Zombie()
    {
        // A template on layer 11. Its ROIT child repeats the ROIT part of Weapons with the same
        // settings, but it has no AEX.
        var z = Obj("Zombie", null, 0, 0, 11);
        Rendered<Rigidbody2D>(z);
        z.AddComponent<BoxCollider2D>();
        z.AddComponent<AI_Zombie>();
        Bars(z);
        var roit = Child(z, "ROIT");
        roit.layer = 0;
        Rendered<RoitAtk>(roit);
        roit.AddComponent<Animator>();
        roit.AddComponent<AudioSource>();
        Box<BoxCollider2D>(roit, 2.2f, true).enabled = false;
        Child(z, "HEAD").AddComponent<SpriteRenderer>();
        Child(z, "AS").AddComponent<AudioSource>();
        Host.KeepOut(z);
        return z;
    }

    static void Spawner(string name, float x, float y, GameObject prefab, int full)
    {
        // AI_Auto gets the template in AI_OBJ and the count in Full. The spawner itself sits at x,
        // y on layer 0.
        var s = Obj(name, null, x, y, 0).AddComponent<AI_Auto>();
        s.AI_OBJ = prefab;
        s.Full = full;
    }

    static void Pickup(string name, float x, float y, int type, int id)
    {
        var g = Obj(name, null, x, y, 0);
        Box<BoxCollider2D>(g, 1, true);
        var item = Rendered<GetItem>(g);
        item.Itemtype = type;
        item.ItemID = id;
        // The clip is loaded from the Resources path "SOUND/Hit".
        g.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SOUND/Hit");
    }

    static T Station<T>(string name, float x, float y) where T : UI_Show, new()
    {
        // T must be UI_Show or derive from it. The Light and Dark sprites are set only when T is
        // NPC_COOK or NPC_FACTORY.
        var g = Obj(name, null, x, y, 0);
        Box<BoxCollider2D>(g, 2, true);
        var s = Rendered<T>(g);
        s.es = new UnityEvent();
        Bars(g);
        // Each call makes new sprites, so the stove and the refinery do not share them.
        var light = new Sprite { name = "Light" };
        var dark = new Sprite { name = "Dark" };
        if (s is NPC_COOK c) { c.Light = light; c.Dark = dark; }
        if (s is NPC_FACTORY f) { f.Light = light; f.Dark = dark; }
        return s;
    }

    static Teleport Door(string name, float x, float y)
    {
        var g = Obj(name, null, x, y, 0);
        Box<BoxCollider2D>(g, 1, true);
        g.AddComponent<SpriteRenderer>();
        // Each door carries the "SOUND/Walk" clip.
        g.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SOUND/Walk");
        return g.AddComponent<Teleport>();
    }

    static GameObject Shop(Transform canvas)
    {
        // UI_SHOP sits on a holder object with its panel as a child. The panel, not the script, is
        // returned and becomes NPC_SHOP.showUI.
        var shop = UI("Shop", canvas, 0, 0).AddComponent<UI_SHOP>();
        var panel = Panel("ShopPanel", shop.transform);
        shop.orgbtn = orgBtn.GetComponent<Button>();
        shop.goodspp = Grid("Goods", panel.transform);
        shop.sellpp = Grid("SellGrid", panel.transform);
        shop.Detail = Label("ShopDetail", panel.transform, "");
        shop.money = Label("Money", panel.transform, "");
        shop.Item_Icon = UI("ShopIcon", panel.transform, 64, 64).AddComponent<Image>();
        // btntext is the Text child of BuyBtn.
        shop.btntext = Btn("BuyBtn", panel.transform, "购买", shop.Buy).transform.FindChild("Text").GetComponent<Text>();
        Btn("SellBtn", panel.transform, "刷新", shop.Sell);
        Close("ShopClose", panel);
        return panel;
    }

    static GameObject Cooking(UI_COOK c, Transform parent)
    {
        // Cooking and Refining build the same layout for different scripts, each with its own
        // panel under the shared MUUI object. Neither act button gets a listener.
        var panel = Panel("CookPanel", parent);
        c.panel = panel;
        c.orgbtn = orgBtn.GetComponent<Button>();
        c.text = Label("CookText", panel.transform, "");
        c.Cpp = Grid("Recipes", panel.transform);
        c.Lpp = Grid("CookQueue", panel.transform);
        c.act = Btn("CookAct", panel.transform, "加入列队", null);
        Close("CookClose", panel);
        return panel;
    }

    static GameObject Refining(UI_Factory f, Transform parent)
    {
        var panel = Panel("FactPanel", parent);
        f.panel = panel;
        f.orgbtn = orgBtn.GetComponent<Button>();
        f.text = Label("FactText", panel.transform, "");
        f.Cpp = Grid("Jobs", panel.transform);
        f.Lpp = Grid("FactQueue", panel.transform);
        f.act = Btn("FactAct", panel.transform, "加入列队", null);
        Close("FactClose", panel);
        return panel;
    }

    static UI_WORKSTATION Workstation(Transform canvas)
    {
        var ws = UI("Workstation", canvas, 0, 0).AddComponent<UI_WORKSTATION>();
        var panel = Panel("WorkPanel", ws.transform);
        ws.orgbtn = orgBtn.GetComponent<Button>();
        ws.Itempp = Grid("WorkItems", panel.transform);
        ws.Porductpp = Grid("Products", panel.transform);
        ws.DTtext = Label("WorkText", panel.transform, "");
        // Craft and Build set HC to true or false first, then call Update_build, so the rebuild
        // sees the new value.
        Btn("Craft", panel.transform, "合成", () => { ws.HC(true); ws.Update_build(); });
        Btn("Build", panel.transform, "建造", () => { ws.HC(false); ws.Update_build(); });
        Btn("Make", panel.transform, "制作", ws.BuildX);
        Close("WorkClose", panel);
        return ws;
    }

    static UI_Sleep Sleep(Transform canvas)
    {
        var s = UI("Sleep", canvas, 0, 0).AddComponent<UI_Sleep>();
        // sleepui is the panel that World gives to the bed.
        s.sleepui = Panel("SleepPanel", s.transform);
        s.detail = Label("SleepText", s.sleepui.transform, "");
        Btn("Up", s.sleepui.transform, "+", s.Uptime);
        Btn("Down", s.sleepui.transform, "-", s.DownTime);
        Btn("GoSleep", s.sleepui.transform, "睡觉", s.GoSleep);
        Close("SleepClose", s.sleepui);
        return s;
    }

    static void Menu(Transform canvas)
    {
        var m = UI("Menu", canvas, 0, 0).AddComponent<UI_MENU>();
        m.TextColor = Color.white;
        m.OrgBTN = orgBtn.GetComponent<Button>();
        m.ScutORG = scutOrg.GetComponent<Button>();
        m.scut = UI("Scut", m.transform, 400, 60).transform;
        m.scut_res = UI("ScutRes", m.transform, 400, 60).transform;
        m.scut_res.gameObject.SetActive(false);
        var panel = Panel("MenuPanel", m.transform);
        var pages = new GameObject[4];
        pages[0] = UI("StatePage", panel.transform, 0, 0);
        pages[1] = UI("ItemPage", panel.transform, 0, 0);
        pages[2] = UI("SkillPage", panel.transform, 0, 0);
        pages[3] = UI("SystemPage", panel.transform, 0, 0);
        // Page(n) returns an action that activates page n and deactivates the other three, so
        // Page(1) shows ItemPage only. Each call makes a new delegate over the same pages array.
        UnityAction Page(int n) => () => { for (int i = 0; i < 4; i++) pages[i].SetActive(i == n); };
        m.BState = Btn("TabState", panel.transform, "状态", Page(0));
        m.BItem = Btn("TabItem", panel.transform, "背包", Page(1));
        // BItem switches to page 1 first and then runs I_ALL, in the order the listeners were
        // added.
        m.BItem.onClick.AddListener(m.I_ALL);
        m.BSkill = Btn("TabSkill", panel.transform, "技能", Page(2));
        m.BSystem = Btn("TabSystem", panel.transform, "系统", Page(3));
        var time = UI("TimeCtrl", canvas, 0, 0).AddComponent<TimeCtrl>();
        // The first listener opens the panel, selects page 0 and calls StateShow. The second
        // listener then pauses through this TimeCtrl object.
        Btn("MenuBtn", canvas, "菜单", () => { panel.SetActive(true); Page(0)(); m.StateShow(); }).onClick.AddListener(time.UI_GamePause);
        // Hides the panel, then resumes the game through the same TimeCtrl object.
        Btn("MenuClose", panel.transform, "关闭", () => panel.SetActive(false)).onClick.AddListener(time.UI_GameContinue);

        var st = pages[0].transform;
        m.TState = Label("TState", st, "");
        m.TState_LVL = Label("TStateLvl", st, "");
        m.TIexp = UI("ExpBar", st, 200, 10).transform;
        m.TIhp = UI("HpBar", st, 200, 10).transform;
        string[] sp = { "S", "A", "E", "C", "I", "L" };
        for (int i = 0; i < 6; i++)
        {
            // Copies the index: a for-loop variable is shared by all the closures, so without n
            // every button would pass 6, the value i holds after the loop.
            int n = i;
            Btn("Add" + sp[i], st, "+", () => m.UI_ADDSP(n));
        }

        var it = pages[1].transform;
        m.itempp = Grid("ItemGrid", it);
        m.Item_Text = Label("ItemText", it, "");
        m.Item_Icon = UI("ItemIcon", it, 64, 64).AddComponent<Image>();
        m.Item_sy = Btn("Use", it, "使用", null);
        // sy_text is the Use button's own label.
        m.sy_text = m.Item_sy.transform.FindChild("Text").GetComponent<Text>();
        m.Item_xh = Btn("Discard", it, "丢弃", null);
        m.Item_zc = Btn("Assign", it, "快捷", null);
        Btn("All", it, "全部", m.I_ALL);
        m.Item_food = Btn("Food", it, "食物", null);
        m.Item_material = Btn("Material", it, "材料", null);
        m.Item_special = Btn("Special", it, "特殊", null);
        m.Item_Weapon = Btn("Weapon", it, "武器", null);
        m.Item_Head = Btn("Helmet", it, "头盔", null);
        m.Item_Ammor = Btn("Ammor", it, "护甲", null);
        Btn("Refresh", it, "刷新", m.UI_upitem);

        var sk = pages[2].AddComponent<UI_Skill>();
        var grid = UI("SkillGrid", pages[2].transform, 600, 400);
        grid.AddComponent<GridLayoutGroup>();
        // The x of 6 and y of 4 match the 24 skill buttons below (6 times 4).
        var girl = grid.AddComponent<UI_AutoGirl>();
        girl.x = 6;
        girl.y = 4;
        sk.SkillIMG = new Image[24];
        for (int i = 0; i < 24; i++)
        {
            int n = i;
            // Stores each button's Image. A click calls ResSkill with that button's copied index.
            sk.SkillIMG[i] = Btn("Skill" + i, grid.transform, "", () => sk.ResSkill(n)).GetComponent<Image>();
        }
        // Both materials exist only by name.
        sk.Gray = new UnityEngine.Material { name = "Gray" };
        sk.Normal = new UnityEngine.Material { name = "Normal" };
        sk.SkillINF = UI("SkillInfo", pages[2].transform, 300, 400);
        sk.SkillText = Label("SkillText", sk.SkillINF.transform, "");
        Btn("Learn", sk.SkillINF.transform, "学习", sk.LearnSkill);
        sk.SkillINF.SetActive(false);

        var sy = pages[3].transform;
        m.TSystem = Label("TSystem", sy, "");
        Btn("SoundSwitch", sy, "声音", m.UI_VolumeCtrl);
        Btn("TipsSwitch", sy, "操作提示", m.UI_TipsSwitch);
        Btn("Save", sy, "保存", m.UI_Save);
        Btn("Load", sy, "读取", m.UI_Load);
        Btn("Quit", sy, "退出游戏", m.UI_KillGame);
    }

    static void Hud(Transform canvas)
    {
        var s = UI("Status", canvas, 300, 100).AddComponent<UI_State>();
        s.me = Btn("StatusBtn", s.transform, "", null);
        s.hp = UI("HP", s.transform, 200, 10).transform;
        s.st = UI("ST", s.transform, 200, 10).transform;
        s.indi = Label("Warn", s.transform, "");
        s.Tips = Label("Tips", UI("TipsPanel", s.transform, 300, 60).transform, "拖动摇杆移动，A 攻击，E 交互，Shift 奔跑，S 减速");
        // The attack bar is a child of AtkIndi, so hiding AtkIndi hides the bar too.
        s.AtkIndi = UI("AtkIndi", s.transform, 200, 10);
        s.atk = UI("AtkBar", s.AtkIndi.transform, 200, 10).transform;

        var reader = UI("Reader", canvas, 0, 0).AddComponent<UI_DataRead>();
        reader.read = Panel("ReadPanel", reader.transform);
        reader.text = Label("ReadText", reader.read.transform, "");
        Btn("PrevPage", reader.read.transform, "上一页", reader.UpPage);
        Btn("NextPage", reader.read.transform, "下一页", reader.DownPage);
        Btn("ReadClose", reader.read.transform, "关闭", () => reader.read.SetActive(false));

        var flash = UI("Flash", canvas, Screen.width, Screen.height).AddComponent<BLACKFLASH>();
        flash.flash = flash.gameObject.AddComponent<Image>();
        // A full-screen black image with alpha 0, so it starts invisible.
        flash.flash.color = new Color(0, 0, 0, 0);
        UI("Debug", canvas, 0, 0).AddComponent<DustDebug>();

        var joy = UI("MUWAY", canvas, 200, 200);
        // The joystick starts at JoystickRest, the point Shell's drag and drop commands use.
        joy.transform.position = JoystickRest;
        joy.AddComponent<MUWAY>().OffRate = 2;
        string[] keys = { "A", "B", "C", "E" };
        for (int i = 0; i < 4; i++)
            UI("Btn" + keys[i], canvas, 80, 80).AddComponent<MUBTN>().key = (MUBTN.KEY)i;
    }
}
