// Builds a board as its Unity scene would: the objects the scripts look up by name, with the components the
// scripts expect on them, and every inspector reference filled with a blank placeholder named after its field.
// No Unity scene file is written: this is the scene's part of the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Evvirio;

/// <summary>
/// An instance holds one load's objects; panelOf and arraySize are static, so entries that Under
/// adds during a load stay for later loads in the same process.
/// </summary>
public class Boards
{
    // placeholder children of the panels they sit on (so a closed panel hides its texts and buttons)
    static readonly Dictionary<string, string> panelOf = new Dictionary<string, string>();
    /// <summary>
    /// Lengths for empty engine-typed array fields, keyed by field name; other such arrays get 4
    /// elements and float arrays 3. Example: leaderboard's empty WinAchiveId becomes
    /// "WinAchiveId[0]" to "WinAchiveId[2]", so Incremental_achive reports against targets 1, 5 and
    /// 10.
    /// </summary>
    static readonly Dictionary<string, int> arraySize = new Dictionary<string, int>
    {
        { "Dice", 11 }, { "PlayerIcon", 8 }, { "PlayerIcon1", 8 }, { "plyrIcon", 8 }, { "rigging_ani", 2 },
        { "roundedImg", 2 }, { "AchiveId", 10 }, { "WinAchiveId", 3 }, { "effectbuy", 1 },
    };
    // panels that the scene keeps closed until a button opens them
    static readonly string[] closedPanels = { "Tradpanel", "Mortgagepanel", "Tradepanel", "winpanel", "Rulespanel" };

    static Boards()
    {
        Under("cardpanel", "cardname rentrupee mortgagerupee totalamount headImg footImg Acutionbtn disablebtn buy buydisa");
        Under("cardpanelother", "cardnameother rentrupeeother totalamountother headImg_o footImg_o bodyImg_o");
        Under("moneyTrans", "fromIm toIm transAmount");
        Under("Tradpanel", "traderImg OwnerImg HouseImg pro_name pro_amount amount_slider OwnerMsg cashTamount");
        Under("Mortgagepanel", "title_MR H_Img O_image p_name p_amount Mort_amount");
        Under("Tradepanel", "Tademsg");
        // The space that ends the first string keeps minivalue and bidbtnGO as separate keys,
        // since Under splits on single spaces.
        Under("Bidpanel", "p1Img p2Img p3Img p4Img p1_doller p2_doller p3_doller p4_doller Target_doller minivalue " +
            "bidbtnGO foldGO myamount propertyvalue mytextvalue PHO0 PHO1 PHO2 PHO3 p0doltxt p1doltxt p2doltxt p3doltxt");
        Under("Mainpanel", "UserName IfUser m_totalmat m_totwin m_totloss m_totamount plyrIcon H_Icon continueImg");
        Under("jailFreepanel", "jailfreemsg");
        Under("jailFreeinstruct", "instructmsg");
        Under("challegepanel", "challtxt");
        Under("donepanel", "declarebtn");
    }

    static void Under(string panel, string fields)
    {
        foreach (string f in fields.Split(' ')) panelOf[f] = panel;
    }

    /// <summary>
    /// The first object made under each name; later objects with that name exist but are not
    /// recorded here.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    public readonly List<GameObject> panels = new List<GameObject>();
    public readonly List<GameObject> tokens = new List<GameObject>();
    public readonly List<string> tiles = new List<string>();
    public GameObject dice;

    /// <summary>
    /// Level 1 builds the single-player board, and any other number builds the online one.
    /// </summary>
    public static Boards Load(int level)
    {
        Host.BeginLoad();
        var board = new Boards();
        if (level == 1) board.Single(); else board.Online();
        Host.EndLoad();
        return board;
    }

    // level 1: the user against three bots, the menu on top
    void Single()
    {
        // Since panelOf is static, a later Online load repoints the four names spelled alike to
        // winpanelshow, while asset_count_txt and Asset_count_txt stay separate keys.
        Under("winpanel", "houseIm PlayerIm wintitle winamount asset_count_txt");
        Add<XMLDatabase>(Obj("Main Camera"));
        GameObject mc = Obj("MainController");
        // The HUD objects come before any script, so named holds them rather than the same-named
        // placeholders that Fill makes later.
        Hud("who_turn turntxt useramount p1amount p2amount p3amount", typeof(Text));
        Hud("UserImg p1Img p2Img p3Img ks_h_img p1house p2house p3house p1Img_c p2Img_c p3Img_c", typeof(Image));
        Panel("Donepanel");
        Panel("Declare");
        Add<Buy>(mc);
        Add<Evvirio.TradeSell>(mc);
        Add<MainController>(Obj("Canvas"));
        Add<MoveController>(mc);
        Add<MyTotalAmount>(mc);
        Add<Evvirio.BidProcess>(Obj("BidManager"));
        Add<leaderboard>(Obj("screen_res"));
        // Common creates dice, so DiceRolling must be added after it.
        Common();
        Add<Evvirio.DiceRolling>(dice);
        Board(new[] { typeof(Mover), typeof(P1Mover), typeof(P2Mover), typeof(P3Mover) }, typeof(MenuController));
    }

    // level 2: 2 to 4 players online
    void Online()
    {
        // the same field names sit on each board's own win panel
        Under("winpanelshow", "houseIm PlayerIm wintitle winamount Asset_count_txt");
        Add<XMLNetDB>(Obj("Main Camera"));
        Hud("who_turn p0amount p1amount p2amount p3amount", typeof(Text));
        Hud("boardbgColor transIMg", typeof(SpriteRenderer));
        // Made before the scripts, so placeholders for fields mapped to Bidpanel nest in this
        // panel instead of a new one.
        Hud("whoturn conmsg", typeof(Text), Panel("Bidpanel"));
        GameObject bm = Obj("BuyManager");
        Add<BuyAmount>(bm);
        Add<TradeSell>(bm);
        Add<TotalAmountProperty>(bm);
        GameObject net = Obj("controllNet");
        // Overwrites whatever Fill put in msg with the Text of the who_turn HUD object, which is
        // the first object recorded under that name.
        Add<SendingProcess>(net).msg = named["who_turn"].GetComponent<Text>();
        Add<RecevingProcess>(net);
        Add<Scripts.NetworkBB.CountDown>(net);
        GameObject st = Obj("STmanager");
        Add<StatusManager>(st);
        Add<BidProcess>(st);
        Add<StartGame>(Obj("Canvas"));
        Add<NetConnect>(Panel("mypan"));
        Add<NetworkBB.LeadAchive>(Obj("leadboardhere"));
        Common();
        Add<DiceRolling>(dice);
        Board(new[] { typeof(Mover0), typeof(Mover1), typeof(Mover2), typeof(Mover3) }, typeof(GetPropertyDetails));
    }

    // on both boards: sound, music, shop, effects and the dice
    void Common()
    {
        // AudioManager's AudioSource fields dice and coin find no source on soundManage, so each
        // one gets a root holder object with its own AudioSource.
        Add<AudioManager>(Obj("soundManage"));
        GameObject music = Obj("adiomg");
        // Added before Audiobg so that Fill hands Audiobg's AudioSource fields this source and not
        // a placeholder; boardbg's SpriteRenderer does the same for PanelBG.
        music.AddComponent<AudioSource>();
        Add<Audiobg>(music);
        Add<Purchase>(Obj("Purchaser"));
        GameObject bg = Obj("boardbg");
        bg.AddComponent<SpriteRenderer>();
        Add<PanelBG>(bg);
        GameObject changer = Obj("Colorchanger");
        // Makes Color1 to Color35: 35 children, not 36.
        for (int i = 1; i < 36; i++) Obj("Color" + i, changer).AddComponent<SpriteRenderer>();
        var colors = changer.AddComponent<MoveColorChanger>();
        // Fill skips non-empty arrays, so this stays 36 nulls.
        colors.Color_G_obj = new GameObject[36];
        Fill(colors);
        dice = Obj("Dice");
        // The centre of the 9 by 9 square that the waypoints run round.
        dice.transform.position = new Vector3(4.5f, 4.5f, 0);
        dice.AddComponent<SpriteRenderer>();
        dice.AddComponent<Rigidbody>();
        dice.AddComponent<Rigidbody2D>();
    }

    // 36 waypoints round the board (9 a side, a unit apart), the four tokens on the first, the 36 tiles from Banker.xml
    void Board(Type[] movers, Type tileScript)
    {
        var ways = new Waypoint[36];
        for (int i = 0; i < 36; i++)
        {
            GameObject wp = Obj("wp" + i);
            wp.transform.position = WayPosition(i);
            ways[i] = Add<Waypoint>(wp);
        }
        for (int p = 0; p < 4; p++)
        {
            GameObject token = Obj("p" + (p + 1));
            token.transform.position = ways[0].transform.position;
            token.AddComponent<SpriteRenderer>();
            Component mover = token.AddComponent(movers[p]);
            // Set runs before Fill, so Fill finds wayPoints non-empty and keeps it.
            Set(mover, "wayPoints", ways);
            Set(mover, "isCircular", true);
            Set(mover, "inReverse", false);
            Fill(mover);
            tokens.Add(token);
        }
        var xml = new XmlDocument();
        xml.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Banker.xml"));
        // Each land needs a landname child and an integer id attribute; if either is missing, this
        // loop throws.
        foreach (XmlElement land in xml.SelectNodes("Lands/land"))
        {
            string name = land.SelectSingleNode("landname").InnerText;
            GameObject tile = Obj(name);
            // An id of 36 or more takes the last case of WayPosition: 40 lands at (0,5), the same
            // spot as 31.
            tile.transform.position = WayPosition(int.Parse(land.GetAttribute("id")));
            tile.AddComponent<SpriteRenderer>();
            // AddComponent is used here, not Add, so the tile scripts get no placeholders.
            tile.AddComponent(tileScript);
            tiles.Add(name);
        }
    }

    /// <summary>
    /// Runs anticlockwise with y up: 0 to 8 along y=0, 9 to 17 up x=9 from (9,0), 18 to 26 along
    /// y=9 from (9,9), and 27 to 35 down x=0 from (0,9) to (0,1). An input of -1 truncates to side
    /// 0 and gives (-1,0).
    /// </summary>
    public static Vector3 WayPosition(int i)
    {
        int side = i / 9, step = i % 9;
        switch (side)
        {
            case 0: return new Vector3(step, 0, 0);
            case 1: return new Vector3(9, step, 0);
            case 2: return new Vector3(9 - step, 9, 0);
            default: return new Vector3(0, 9 - step, 0);
        }
    }

    GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (!named.ContainsKey(name)) named[name] = go;
        return go;
    }

    /// <summary>
    /// The parent comes from field, which defaults to the panel's own name. Panels named in
    /// closedPanels start inactive, and a placeholder name such as x[0] never matches one.
    /// </summary>
    GameObject Panel(string name, string field = null)
    {
        GameObject go = Obj(name, Parent(field ?? name));
        panels.Add(go);
        if (closedPanels.Contains(name)) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns null, the scene root, for an unmapped field; otherwise returns its panel, made on
    /// first need. Example: buy with no cardpanel yet makes cardpanel via Panel, whose own Parent
    /// call finds no mapping and returns null.
    /// </summary>
    GameObject Parent(string field)
    {
        if (!panelOf.TryGetValue(field, out string panel)) return null;
        return named.TryGetValue(panel, out GameObject go) ? go : Panel(panel);
    }

    void Hud(string names, Type component, GameObject panel = null)
    {
        foreach (string name in names.Split(' '))
            Obj(name, panel).AddComponent(component);
    }

    /// <summary>
    /// Fill runs right after AddComponent, so values set by the script's own field initializers
    /// count as filled.
    /// </summary>
    T Add<T>(GameObject go) where T : Component, new()
    {
        T script = go.AddComponent<T>();
        Fill(script);
        return script;
    }

    static void Set(Component c, string field, object value)
    {
        c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(c, value);
    }

    // the inspector: each engine-typed public field left empty gets a placeholder named after the field,
    // or the object's own component of that type
    void Fill(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = f.GetValue(script);
            Type t = f.FieldType;
            if (t.IsArray)
            {
                // Only null or empty arrays are filled: leaderboard's AchiveId, which starts as
                // new string[0], gets "AchiveId[0]" to "AchiveId[9]".
                if (value != null && ((Array)value).Length > 0) continue;
                Type e = t.GetElementType();
                if (e != typeof(string) && e != typeof(float) && !Engine(e)) continue;
                // The loop's condition leaves float elements at 0. Other elements are named
                // field[i] but are placed by the field's panel.
                Array a = Array.CreateInstance(e, e == typeof(float) ? 3 : arraySize.TryGetValue(f.Name, out int n) ? n : 4);
                for (int i = 0; i < a.Length && e != typeof(float); i++) a.SetValue(Placeholder(e, f.Name + "[" + i + "]", f.Name), i);
                f.SetValue(script, a);
            }
            else if (value == null && (t == typeof(string) || Engine(t)))
            {
                // A component field takes the script object's own component when it has one;
                // GameObject, Sprite and string fields always get a placeholder.
                Component own = typeof(Component).IsAssignableFrom(t) ? script.gameObject.GetComponent(t) : null;
                f.SetValue(script, own ?? Placeholder(t, f.Name, f.Name));
            }
        }
    }

    static bool Engine(Type t)
    {
        // && binds tighter than ||, so the namespace test covers only components: Text, Image and
        // AudioSource count, but a game script whose namespace is null or outside UnityEngine does
        // not, so fields of script types stay null.
        return t == typeof(GameObject) || t == typeof(Sprite) || typeof(Component).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine");
    }

    object Placeholder(Type t, string name, string field)
    {
        // A null string field gets its own name; for example, title becomes "title".
        if (t == typeof(string)) return name;
        if (t == typeof(Sprite)) return new Sprite { name = name };
        // Component holders are never reused: each call makes a new object.
        if (t != typeof(GameObject))
        {
            GameObject holder = Obj(name, Parent(field));
            return t == typeof(Transform) ? holder.transform : holder.AddComponent(t);
        }
        // GameObject placeholders are shared by name, so scripts that have the same GameObject
        // field get one object.
        if (named.TryGetValue(name, out GameObject existing)) return existing;
        // effects are not panels or buttons
        GameObject go = field.StartsWith("Effect") || field == "RayAni_obj" || field == "rigging_ani" || field == "effectbuy"
            ? Obj(name, Parent(field)) : Panel(name, field);
        if (field.StartsWith("Effect")) go.AddComponent<ParticleSystem>();
        if (field == "RayAni_obj") Add<Ray_animation>(go);
        // For array elements, field is the array's name, so a GameObject array plyrIcon gives
        // eight objects, each with an Image and each under Mainpanel.
        if (field == "plyrIcon" || field == "H_Icon") go.AddComponent<Image>();
        return go;
    }
}
