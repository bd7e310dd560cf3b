// The scenes: what Unity's scene files would hold for the scripts (the scenes themselves are not
// written; art is a blank placeholder). Fields are wired by name: a GameObject or widget field gets
// the object of that name, a field of a game component type that component's object of that name or
// its one instance, an array as many elements as its users index.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Scenes
{
    public static string[] baseIPs;
    public static string webServerURL;

    static readonly Assembly game = typeof(WebLogic).Assembly;

    // child objects under their parents; anything else goes under ui_root.
    static readonly string[] layout =
    {
        "panel_login: loginBox panel_reg",
        "loginBox: input_loginName input_loginPwd",
        "panel_reg: input_regLoginName input_regLoginPwd input_regNickName",
        "panel_Dialog: dialogBG barBG lab_content btn_sure btn_back",
        "panel_mask: lab_maskContent",
        "panel_notice: lab_notice",
        "panel_Help: helpImgNow",
        "panel_mainMenu: btn_modifyName",
        "panel_modifyName: input_modifyName",
        "panel_shop: lab_yxb lab_kob panel_exchange sign_not_enough sprite_itemsName lab_itemsIntro lab_itemsPrice go_KOB go_YXB"
            + " label_price sign_YXB_money sign_KOB_money sign_hasBought lab_your_money bar_shopBG btn_gun btn_coin",
        "panel_exchange: input_exchangeKOB",
        "panel_billboard: lab_myRank billboardItems lab_playerNames lab_kills lab_deaths",
        "panel_setup: musicProgressBar controlProgressBar",
        "panel_lobby: titleZommbieMode titleMultiplayerMode roomScrollView panel_createRoom",
        "roomScrollView: roomBarParaent",
        "panel_createRoom: input_roomName",
        "panel_selectMap: btn_multiBack btn_singleBack selectMap",
        "panel_battle: panel_selectTeam",
        "panel_selectTeam: Texture_police_obj Texture_bandit_obj btn_choose_police_obj btn_choose_bandit_obj mask_dark_police_obj"
            + " mask_dark_bandit_obj selectTeamBarParent lab_police_num lab_bandit_num",
        "battleButtons: btn_aim btn_handbomb btn_main_wp btn_assitant_wp",
        "panel_message: ui_input_words sign_No_account_obj",
        "dialog_Shop: lab_parent_no_jijei lab_parent_yes_jijei",
        "lab_parent_no_jijei: lab_contents_no_jijei",
        "lab_parent_yes_jijei: lab_contents_yes_jijei",
        "choose_Wep_frame: total_itween_obj topic_label",
        "total_itween_obj: all_Pages all_weps_mask all_locked_sign all_useing_sign all_weps_autoColor wep_choose",
    };

    static readonly string[] startInactive =
    {
        "lab_about_02", "sign_No_account_obj", "choose_Wep_frame", "dialog_Shop", "prefabs", "btn_main_wp", "btn_assitant_wp", "all_Pages2"
    };

    static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>
    {
        { "sprite_itemsName", 8 }, { "lab_itemsIntro", 8 }, { "lab_itemsPrice", 8 }, { "go_KOB", 8 }, { "go_YXB", 8 },
        { "billboardItems", 30 }, { "lab_playerNames", 30 }, { "lab_kills", 30 }, { "lab_deaths", 30 },
        { "label_price", 11 }, { "sign_YXB_money", 11 }, { "sign_KOB_money", 11 }, { "sign_hasBought", 11 },
        { "lab_contents_no_jijei", 11 }, { "lab_contents_yes_jijei", 11 }, { "all_Pages", 3 },
        { "all_weps_mask", 11 }, { "all_locked_sign", 11 }, { "all_useing_sign", 11 }, { "all_weps_autoColor", 11 },
    };

    static Dictionary<string, string> parents;

    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject go in Host.AllObjects())
        {
            if (!string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase)) continue;
            if (go.activeInHierarchy) return go;
            if (found == null) found = go;
        }
        return found;
    }

    // The object of that name, made under its parent when the scene has none yet.
    static GameObject Make(string name, string parentKey)
    {
        GameObject go = Find(name);
        if (go != null || name == "ui_root") return go != null ? go : new GameObject(name);
        string parent;
        if (!parents.TryGetValue(parentKey.ToLower(), out parent)) parent = "ui_root";
        GameObject p = Make(parent, parent);
        go = new GameObject(name);
        go.transform.parent = p.transform;
        bool inactive = name.StartsWith("panel", StringComparison.OrdinalIgnoreCase) || Array.IndexOf(startInactive, name) >= 0;
        go.SetActive(!inactive);
        return go;
    }

    static Component Add(GameObject go, Type type)
    {
        Component c = go.GetComponent(type);
        return c != null ? c : go.AddComponent(type);
    }

    static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

    static T Add<T>(string name, string parentKey) where T : Component { return Add<T>(Make(name, parentKey)); }

    public static void Splash()
    {
        GameObject splash = new GameObject("splash");
        SplashUIControl control = splash.AddComponent<SplashUIControl>();
        GameObject bar = new GameObject("scrollBar");
        bar.transform.parent = splash.transform;
        control.scrollBar = bar.AddComponent<UIScrollBar>();
    }

    public static void Load(string level)
    {
        if (level == "MainMenu") MainMenu();
        else if (Array.IndexOf(GameConst.MAPS_SCENE_NAME, level) >= 0) Map();
        WireAll(false);
    }

    static void MainMenu()
    {
        parents = new Dictionary<string, string>();
        foreach (string line in layout)
        {
            string[] parts = line.Split(':');
            foreach (string child in parts[1].Trim().Split(' ')) parents[child.ToLower()] = parts[0];
        }

        Make("ui_root", "ui_root");
        Make("webLogicObj", "").AddComponent<WebLogic>();
        GameObject ui = Make("uiControlObj", "");
        Type[] controls =
        {
            typeof(AdmobInU3D), typeof(LoginUIControl), typeof(DialogControl), typeof(MaskUIControl), typeof(HelpUIControl),
            typeof(MainMenuUIControl), typeof(ShopUIControl), typeof(ItemUIControl), typeof(OtherPlayerUIControl),
            typeof(BillboardUIControl), typeof(SetupUIControl), typeof(SelectLobbyUIControl), typeof(LobbyUIControl),
            typeof(SelectMapUIControl), typeof(BattleUIControl), typeof(Panel_SelectRole_ctrl), typeof(GlobeUIControl),
        };
        foreach (Type t in controls) ui.AddComponent(t);
        ui.GetComponent<BattleUIControl>().enabled = false;
        Add<NoticeUIControl>("lab_notice", "lab_notice");
        Add<Panel_message_ctrl>("panel_message", "panel_message");
        Panel_Shop_ctrl shop = Add<Panel_Shop_ctrl>("panel_shop", "panel_shop");
        Add<Dialog_Shop_ctrl>("dialog_Shop", "dialog_Shop");
        Add<totalALL_net>("totalALL_net", "");
        Add<IAPTools>("IAPTools", "");
        Add<Panel_battleBtn_02>("battleButtons", "");
        Add<SelectGun>("btn_main_wp", "btn_main_wp");
        Add<SelectGun>("btn_assitant_wp", "btn_assitant_wp");
        Add<Panel_ZhenYin>("panel_selectTeam", "panel_selectTeam");
        choose_Wep_frame frame = Add<choose_Wep_frame>("choose_Wep_frame", "");

        // What the scene's inspector holds besides names.
        WebLogic webLogic = UnityEngine.Object.FindObjectOfType(typeof(WebLogic)) as WebLogic;
        webLogic.baseWebServerForIP = baseIPs;
        webLogic.testStrURL = webServerURL;
        IAPTools iap = UnityEngine.Object.FindObjectOfType(typeof(IAPTools)) as IAPTools;
        iap.MM_PayCode = new string[] { "30000000001", "30000000002", "30000000003" };
        iap.HUAWEI_PayCode = new string[] { "hw_coin_10", "hw_coin_50", "hw_coin_100" };
        HelpUIControl help = ui.GetComponent<HelpUIControl>();
        help.helpImgs = new Texture2D[3];
        for (int i = 0; i < help.helpImgs.Length; i++)
        {
            help.helpImgs[i] = new Texture2D();
            help.helpImgs[i].name = "help" + (i + 1);
        }
        Add<UILabel>("lab_about_02", "").text = "about";
        ui.GetComponent<LobbyUIControl>().oneRoomBarGO = RoomBar();
        ui.GetComponent<BattleUIControl>().oneSelectTeamBarGO = TeamBar();
        for (int id = 1; id <= GameConst.MAPS_SCENE_NAME.Length; id++) Make("selectMap" + id, "selectMap");
        for (int i = 0; i < 8; i++) Make("bar_shopBG" + i, "bar_shopBG");
        for (int i = 1; i <= 3; i++)
        {
            Make("bar_shopBGMoney" + i, "bar_shopBG");
            Make("btn_coin_0" + i, "btn_coin");
        }
        // The colliders the game locks are the buttons' own.
        shop.boxCol_s = new BoxCollider[11];
        frame.all_weps_boxCollider = new BoxCollider[11];
        for (int i = 1; i <= 10; i++)
        {
            shop.boxCol_s[i] = Add<BoxCollider>("btn_gun_" + i.ToString("00"), "btn_gun");
            frame.all_weps_boxCollider[i] = Add<BoxCollider>("wep_choose_" + i.ToString("00"), "wep_choose");
        }
        Counter("lab_your_money", 201);
        Counter("lab_police_num", 401);
        Counter("lab_bandit_num", 402);

        WireAll(true);

        SetupUIControl setup = ui.GetComponent<SetupUIControl>();
        EventDelegate.Add(setup.musicProgressBar.onChange, setup.musicOnValueChanged);
        EventDelegate.Add(setup.controlProgressBar.onChange, setup.controlSenseOnValueChanged);
        help.helpImgNow.mainTexture = help.helpImgs[0];
        for (int i = 1; i < shop.label_price.Length; i++) Counter(shop.label_price[i].name, 100 + i);
        foreach (auto_color c in frame.all_weps_autoColor)
            Add<UISprite>(c.gameObject);
    }

    // A label that auto_update_lab keeps up to date.
    static void Counter(string name, int type)
    {
        GameObject go = Make(name, name);
        Add<UILabel>(go);
        Add<auto_update_lab>(go).type = type;
    }

    static GameObject Prefab(string name)
    {
        GameObject holder = Find("prefabs");
        if (holder == null)
        {
            holder = new GameObject("prefabs");
            holder.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(holder);
        }
        GameObject go = new GameObject(name);
        go.transform.parent = holder.transform;
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static GameObject RoomBar()
    {
        GameObject bar = Prefab("roomBar");
        OneRoomBarInLobby info = bar.AddComponent<OneRoomBarInLobby>();
        bar.AddComponent<UIDragScrollView>();
        bar.AddComponent<UIButton>();
        info.sprite_mapIcon = Child<UISprite>(bar, "sprite_mapIcon");
        info.lab_roomName = Child<UILabel>(bar, "lab_roomName");
        info.lab_playerNum = Child<UILabel>(bar, "lab_playerNum");
        info.lab_type = Child<UILabel>(bar, "lab_type");
        return bar;
    }

    static GameObject TeamBar()
    {
        GameObject bar = Prefab("teamBar");
        OneSelectTeamBar info = bar.AddComponent<OneSelectTeamBar>();
        info.sprite_barBG = Child<UISprite>(bar, "sprite_barBG");
        info.lab_playerName = Child<UILabel>(bar, "lab_playerName");
        return bar;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    // A battle scene: the player with camera, weapons and third-person body, the joysticks and
    // weapon buttons, one enemy ahead, a ladder, two weapon items and a metal wall.
    static void Map()
    {
        GameObject player = Obj("Player", null, 0f, 0f, 0f);
        player.tag = "Player";
        CharacterController controller = player.AddComponent<CharacterController>();
        controller.center = new Vector3(0f, 1f, 0f);
        player.AddComponent<FPScontroller>();
        player.AddComponent<FPSinput>().tranf_ref_move = player.transform;
        player.AddComponent<LadderPlayer>();
        player.AddComponent<WeaponPickUp>();
        PlayerNetworkController pnc = player.AddComponent<PlayerNetworkController>();
        AIPlayerControl playerAI = player.AddComponent<AIPlayerControl>();
        player.AddComponent<chase_ctrl>();
        player.AddComponent<FPSMouseLook>().axes = FPSMouseLook.RotationAxes.MouseX;
        Obj("up_limit_posi", player, 0f, 2.5f, 0f);
        Obj("down_limit_posi", player, 0f, 0.7f, 0f);

        GameObject cam = Obj("MainCamera", player, 0f, 1.6f, 0f);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<FPSMouseLook>().axes = FPSMouseLook.RotationAxes.MouseY;
        Obj("check_posi", cam, 0f, 0f, 1f);
        Obj("Wep_Camera", cam, 0f, 0f, 0f).AddComponent<Camera>();
        Obj("knife_obj", cam, 0f, 0f, 0.5f).SetActive(false);
        Obj("handbomb_obj", cam, 0f, 0f, 0.5f).SetActive(false);
        GameObject crosshair = Obj("crosshair", cam, 0f, 0f, 1f);

        GameObject manager = Obj("weaponManager", cam, 0f, 0f, 0f);
        WeaponManager weapons = manager.AddComponent<WeaponManager>();
        weapons.takeInAudio = new AudioClip();
        weapons.allWeapons = new List<WeaponScript>();
        for (int i = 0; i < 18; i++)
        {
            GameObject gun = Obj("weapon" + i, manager, 0f, 0f, 0.5f);
            WeaponScript script = gun.AddComponent<WeaponScript>();
            script.weaponName = "weapon" + i;
            script.fireRate = i >= 14 ? 1.25f : (i == 2 || i == 3 ? 0.35f : 0.15f);
            Renderer flash = Obj("muzzleFlash" + i, gun, 0f, 0f, 0.5f).AddComponent<Renderer>();
            gun.AddComponent<MuzzleFlash_ctrl>().MuzzleFlash_rend = flash;
            weapons.allWeapons.Add(script);
        }
        GameObject sniper = weapons.allWeapons[17].gameObject;
        SniperScope scope = sniper.AddComponent<SniperScope>();
        scope.scopeTexture = new Texture2D();
        scope.scopeTexture.name = "scope";
        scope.objectsToDeactivate = new GameObject[] { Obj("sniperModel", sniper, 0f, 0f, 0f), crosshair };

        GameObject body = Obj("thirdPersonBody", player, 0f, 0f, 0f);
        body.AddComponent<Animator>();
        CharacterAnimation anim = body.AddComponent<CharacterAnimation>();
        anim.aiPlayerControl = playerAI;
        anim.Animations = new CharacterAnimation.animations();
        foreach (FieldInfo f in typeof(CharacterAnimation.animations).GetFields())
        {
            AnimationClip clip = new AnimationClip();
            clip.name = f.Name;
            f.SetValue(anim.Animations, clip);
        }
        GameObject tpGun = Obj("tp_gun", body, 0.3f, 1.2f, 0.4f);
        tpGun.AddComponent<MuzzleFlash_ctrl>().MuzzleFlash_rend = Obj("tp_muzzleFlash", tpGun, 0f, 0f, 0.5f).AddComponent<Renderer>();
        tpGun.GetComponent<MuzzleFlash_ctrl>().MuzzleFlash_rend.enabled = false;
        anim.cur_Gun = tpGun;
        anim.knife_obj = Obj("tp_knife", body, 0.3f, 1.2f, 0.4f);
        anim.knife_obj.SetActive(false);
        pnc.currentActiveWeapon = tpGun;
        for (int i = 0; i < 18; i++)
        {
            if (i == 2 || i == 3) anim.pistols.Add(weapons.allWeapons[i]);
            else if (i == 5) anim.knivesNades.Add(weapons.allWeapons[i]);
            else anim.twoHandedWeapons.Add(weapons.allWeapons[i]);
        }

        GameObject sticks = Obj("joystickControl", null, 0f, 0f, 0f);
        sticks.SetActive(false);
        sticks.AddComponent<JoystickControl>();
        sticks.AddComponent<auto_rotate_limit>();
        foreach (string name in new string[] { "LeftJoystick", "RightJoystick", "fire_Joystick", "rotate_Joystick", "move_Joystick" })
            Obj(name, sticks, 0f, 0f, 0f).AddComponent<EasyJoystick>();
        for (int i = 0; i < 18; i++) Obj("selectGun" + i, null, 0f, 0f, 0f).AddComponent<SelectGun>().gunID = i;
        GameObject bombIcon = Obj("handbombIcon", null, 0f, 0f, 0f);
        auot_check_handbomb bombCheck = bombIcon.AddComponent<auot_check_handbomb>();
        bombCheck.ui_sprite_01 = bombIcon.AddComponent<UISprite>();
        bombCheck.ui_label_01 = Obj("handbombNum", bombIcon, 0f, 0f, 0f).AddComponent<UILabel>();
        bombCheck.ui_label_01.gameObject.AddComponent<auto_update_lab>().type = 301;
        Obj("testAni", null, 0f, 0f, 0f).AddComponent<TestAni>().animator = body.GetComponent<Animator>();

        GameObject enemy = Obj("enemy", null, 0.4f, 0f, 10f);
        enemy.tag = "Remote";
        enemy.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        enemy.AddComponent<PlayerNetworkController>().playerTeamID = 2;
        enemy.AddComponent<PlayerDamage>();
        AIPlayerControl enemyAI = enemy.AddComponent<AIPlayerControl>();
        enemyAI.lookObj = Obj("enemyLook", enemy, 0f, 1.6f, 0f);
        GameObject enemyBody = Obj("enemyBody", enemy, 0f, 1f, 0f);
        Box(enemyBody, 1.2f, 1.6f, 0.6f, false);
        enemyBody.AddComponent<HitBox>().maxDamage = 10f;
        enemyAI.tranf_Compare = enemyBody.transform;
        GameObject enemyHead = Obj("enemyHead", enemy, 0f, 1.9f, 0f);
        Box(enemyHead, 0.4f, 0.4f, 0.4f, false);
        enemyAI.tranf_Comp_small = enemyHead.transform;

        GameObject ladder = Obj("ladder", null, 8f, 0f, 0.5f);
        ladder.AddComponent<Ladder>();
        Box(ladder, 2f, 3f, 1f, true).center = new Vector3(0f, 1.5f, 0f);
        Obj("ladderBottom", ladder, 0f, 0f, 0f);
        Obj("ladderTop", ladder, 0f, 3f, 0f);
        Box(Obj("ladderWall", null, 8f, 1.5f, 0.9f), 8f, 3f, 0.2f, false);

        Box(Obj("weaponItem1", null, -4f, 1f, 0f), 2f, 2f, 2f, true).gameObject.AddComponent<WeaponItem>();
        Box(Obj("weaponItem2", null, -5.5f, 1f, 0f), 2f, 2f, 2f, true).gameObject.AddComponent<WeaponItem>();
        GameObject metal = Obj("metal", null, 1f, 1.6f, 5f);
        metal.tag = "Metal";
        Box(metal, 1f, 3.2f, 0.2f, false);
    }

    static void WireAll(bool create)
    {
        foreach (GameObject go in Host.AllObjects())
            foreach (Component c in go.GetComponents<MonoBehaviour>())
                if (c.GetType().Assembly == game) Wire(c, create);
    }

    static void Wire(Component c, bool create)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(HideInInspector), false)) continue;
            object value = f.GetValue(c);
            Type t = f.FieldType;
            if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
            {
                if (value != null && ((Array)value).Length > 0 || !create) continue;
                int size;
                arraySizes.TryGetValue(f.Name, out size);
                Array items = Array.CreateInstance(t.GetElementType(), size);
                for (int i = 0; i < size; i++) items.SetValue(Named(f.Name + i, f.Name, t.GetElementType(), true), i);
                f.SetValue(c, items);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && (UnityEngine.Object)value == null)
            {
                object found = t.Assembly == game ? Named(f.Name, f.Name, t, false) : Named(f.Name, f.Name, t, create);
                if (found == null && t.Assembly == game) found = OneInstance(t);
                if (found != null) f.SetValue(c, found);
            }
        }
    }

    static object Named(string name, string parentKey, Type type, bool create)
    {
        GameObject go = create ? Make(name, parentKey) : Find(name);
        if (go == null || type == typeof(GameObject)) return go;
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        return create ? Add(go, type) : go.GetComponent(type);
    }

    static Component OneInstance(Type type)
    {
        Component one = null;
        foreach (GameObject go in Host.AllObjects())
            foreach (Component c in go.GetComponents<Component>())
                if (type.IsInstanceOfType(c))
                {
                    if (one != null) return null;
                    one = c;
                }
        return one;
    }
}
