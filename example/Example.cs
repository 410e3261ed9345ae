// The host in Unity's place: builds what the game's scene would hold, steps the engine
// stand-in's frames and hands typed commands to the scripts as mouse and button input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using AllTypes = GrillManager.AllTypes;
using SecondaryType = GrillManager.SecondaryType;

public static class Example
{
    /// <summary>
    /// Set by Build and read by Run, Button and Screen; each Build replaces it with the new scene's
    /// GrillManager.
    /// </summary>
    public static GrillManager GM;
    /// <summary>
    /// The seven popups in the order Build makes them, which the GM assignments below depend on;
    /// Screen lists the active ones by name.
    /// </summary>
    static GameObject[] Popups;
    /// <summary>
    /// The ScreenFader's image; Screen shows its alpha while it is enabled.
    /// </summary>
    static Image Fader;
    /// <summary>
    /// The four meats, in this order, give the raw and baked drag prefabs and the hidden items
    /// under each grill spot.
    /// </summary>
    static readonly SecondaryType[] Meats = { SecondaryType.Burger, SecondaryType.HotDog, SecondaryType.FishBurger, SecondaryType.Pancake };

    // The dishes: burger slots | side orders. "!" marks a slot IsNeeded, ":" gives its secondary type.
    static readonly string[] Trays = {
        "Buns! Baked_Product:Burger! Cheese Bun_Top! |",
        "Buns! Baked_Product:Burger! Lettuce Tomato Bun_Top! |",
        "Buns! Baked_Product:FishBurger! Lettuce Bun_Top! |",
        "Buns! Baked_Product:HotDog! Onion |",
        "Baked_Product:Pancake! |",
        "| Fries Soda",
        "| Fries"
    };

    /// <summary>
    /// Builds the scene once, then takes one command a line until input ends, "quit" is typed or a
    /// script calls Application.Quit; after every command that does not end the game, the screen
    /// line is printed again.
    /// </summary>
    public static void Main()
    {
        Build("PlayerPrefs.txt");
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException)
            {
                // A missing argument (w[1] out of range), an unknown or empty command, a number
                // that does not parse or a button argument that does not convert all come here;
                // the loop then goes on.
                Console.WriteLine("commands: click NAME, drop NAME, wait SECONDS, button METHOD [ARG], quit");
            }
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// The parent is set before the position, and Transform.parent keeps the world position, so the
    /// object lands at x, y, z in the world whatever its parent. An inactive object is switched off
    /// before any component is added, so its scripts do not wake until it is activated.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        if (!active)
        {
            g.SetActive(false);
        }
        return g;
    }

    /// <summary>
    /// A clip carries only its name, which the AudioSource prints when it is played.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Builds the scene, with PlayerPrefs kept in the given file, and runs its first frame.
    /// </summary>
    public static void Build(string prefs)
    {
        // Reset drops the previous scene and prefabs, so Build can be called again, for example
        // with another prefs file.
        Engine.Reset();
        // Setting Path discards the values already read, so the next read comes from the new file.
        PlayerPrefs.Path = prefs;
        // Made first, so Camera.main, the first active Camera in the scene list, is this one.
        GameObject cam = Make("Main Camera", 0, 1, -10);
        cam.AddComponent<Camera>();

        // GrillArrowManager and GrillAudioManager look up GrillManager and the AudioSource on
        // their own object in Awake, so these components must stay on this one object.
        GameObject g = Make("GrillManager", 0, 0, 0);
        g.AddComponent<AudioSource>();
        GrillAudioManager am = g.AddComponent<GrillAudioManager>();
        am.Click = Clip("click");
        am.Baking = Clip("baking");
        am.BakingDone = Clip("baking done");
        am.NewTray = Clip("new tray");
        am.Finish = Clip("finish");
        // Position 1 is the camera's own start point; position 2 is 8 units to the right, level
        // with the Fries and Soda bowls (x 8 and 9) and the cars (x 8).
        g.AddComponent<GrillCameraManager>().CameraPositions = new[] { Make("CameraPosition1", 0, 1, -10).transform, Make("CameraPosition2", 8, 1, -10).transform };
        GrillArrowManager gam = g.AddComponent<GrillArrowManager>();
        GM = g.AddComponent<GrillManager>();

        // Only POP_Start starts active.
        Popups = new[] { "POP_Start", "LevelSelection", "POP_Finish", "POP_Finish_2", "POP_Finish_LevelMode", "POP_Quit", "POP_MoreGames" }
            .Select(n => Make(n, 0, 0, 0, null, "Untagged", n == "POP_Start")).ToArray();
        GM.POP_Start = Popups[0];
        GM.LevelSelection = Popups[1];
        GM.POP_Finish = Popups[2];
        GM.POP_Finish_2 = Popups[3];
        GM.POP_Finish_LevelMode = Popups[4];
        GM.POP_Quit = Popups[5];
        GM.POP_MoreGames = Popups[6];
        Make("PlayButton", 0, 0, 0, GM.POP_Start.transform).AddComponent<PE_UIShaker>();
        GM.TrayTimerGO = Make("TrayTimer", 0, 0, 0);
        // Screen finds this child by the name FillCircle, so the name must stay.
        Make("FillCircle", 0, 0, 0, GM.TrayTimerGO.transform).AddComponent<Image>();
        GameObject f = Make("Fader", 0, 0, 0);
        Fader = f.AddComponent<Image>();
        // Opaque black (alpha 1) at the start.
        Fader.color = new Color(0, 0, 0, 1);
        f.AddComponent<ScreenFader>().Fader = Fader;
        Make("Analytics", 0, 0, 0).AddComponent<GoogleAnalyticsV4>();

        // Three cars, each inactive at x 8, z -6, with a Bubble child 2 units above.
        GM.Customers = new GameObject[3];
        for (int i = 0; i < GM.Customers.Length; i++)
        {
            GM.Customers[i] = Make("Car_" + (i + 1), 8, 0, -6, null, "Untagged", false);
            GM.Customers[i].AddComponent<DriveTroughCustomers>();
            Make("Bubble", 8, 2, -6, GM.Customers[i].transform).AddComponent<LookAtCamera>().LOOK = cam.transform;
        }

        var bowls = new List<ProductBowl>();
        var drags = new List<DragItem>();
        // Makes a drag prefab named Drag_TYPE_SECONDARY, such as Drag_Cheese_None or
        // Drag_Raw_Product_Burger; registering it takes it out of the scene, so it only serves as
        // a source for copies.
        void Drag(AllTypes type, SecondaryType secondary, int position)
        {
            GameObject d = Make("Drag_" + type + "_" + secondary, 0, 0, 0);
            DragItem item = d.AddComponent<DragItem>();
            item.Type = type;
            item.SecondaryType = secondary;
            item.DragableInCameraPosition = position;
            Resources.Register(d.name, d);
            drags.Add(item);
        }
        // The first eight bowls belong to camera position 1 and lie at x -4 to 3 (i - 4); Fries
        // and Soda, i 8 and 9, belong to position 2 at x 8 and 9.
        string[] names = { "Buns", "Bun_Top", "Cheese", "Bacon", "Tomato", "Lettuce", "Onion", "Raw_Product", "Fries", "Soda" };
        for (int i = 0; i < names.Length; i++)
        {
            AllTypes type = Enum.Parse<AllTypes>(names[i]);
            int position = i < 8 ? 1 : 2;
            float x = position == 1 ? i - 4 : i;
            GameObject b = Make("Bowl_" + names[i], x, -2.5f, 5, null, "ProductBowl");
            b.AddComponent<BoxCollider>();
            ProductBowl bowl = b.AddComponent<ProductBowl>();
            bowl.Type = type;
            // The meat bowl gives the raw product of the tray's dish.
            bowl.UseSecondaryTypeFromTray = type == AllTypes.Raw_Product;
            bowl.Arrow = Make("Arrow_" + names[i], x, -1.5f, 5, b.transform, "Untagged", false);
            Rotator r = bowl.Arrow.AddComponent<Rotator>();
            r.RotateZ = r.PingPong = r.RandomWait = true;
            bowls.Add(bowl);
            // The meat bowl gets no plain drag prefab; raw and baked ones come one per meat below,
            // so 9 plain plus 8 meat prefabs make 17.
            if (type != AllTypes.Raw_Product)
            {
                Drag(type, SecondaryType.None, position);
            }
        }
        foreach (SecondaryType meat in Meats)
        {
            Drag(AllTypes.Raw_Product, meat, 1);
            Drag(AllTypes.Baked_Product, meat, 1);
        }
        gam.Bowls = bowls.ToArray();
        GM.DragableItems = drags.ToArray();
        gam.DragArrows = new[] { Make("DragArrow_Tray", 6, 2, 5, null, "Untagged", false), Make("DragArrow_Grill", 0, 1, 5, null, "Untagged", false) };

        // The grill's box is 4 wide and 1 high around (0, 0); the spot items sit at y 1.2, outside
        // it, so a click on an item hits the item and a drop on Grill hits the grill.
        Make("Grill", 0, 0, 5, null, "Grill").AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
        Material raw = new Material { name = "raw" };
        Material cooked = new Material { name = "cooked" };
        GM.GrillSpots = new GrillSpot[3];
        for (int i = 0; i < GM.GrillSpots.Length; i++)
        {
            string n = "Spot" + (i + 1);
            // For i 0, 1 and 2 this gives x -1.2, 0 and 1.2.
            float x = i * 1.2f - 1.2f;
            GrillSpot spot = Make(n, x, 1.2f, 4.9f).AddComponent<GrillSpot>();
            spot.GrillSpotArrow = Make(n + "_Arrow", x, 2.2f, 4.9f, spot.transform, "Untagged", false);
            spot.GrillSpotTimer = Make(n + "_Timer", x, 2, 4.9f, spot.transform, "Untagged", false);
            spot.PS = Make(n + "_Particles", x, 1.2f, 4.9f, spot.transform, "Untagged", false).AddComponent<ParticleSystem>();
            // Each spot holds one hidden item per meat, in Meats order, with the raw and cooked
            // materials in that order.
            spot.ItemsInSpot = Meats.Select(meat =>
            {
                GameObject it = Make(n + "_" + meat, x, 1.2f, 4.9f, spot.transform, "BakedProduct", false);
                it.AddComponent<BoxCollider>();
                it.AddComponent<MeshRenderer>();
                ItemInfo info = it.AddComponent<ItemInfo>();
                info.Type = meat;
                info.Mats = new[] { raw, cooked };
                return info;
            }).ToArray();
            GM.GrillSpots[i] = spot;
        }

        // Dish i in Trays becomes the prefab Grill_Tray_(i + 1), so Trays[0] is Grill_Tray_1;
        // Level.Dishes uses these numbers.
        for (int i = 0; i < Trays.Length; i++)
        {
            GameObject t = Make("Grill_Tray_" + (i + 1), 0, 0, 0, null, "Tray");
            t.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
            Tray tray = t.AddComponent<Tray>();
            // parts[0] holds the burger slots and parts[1] the side orders: "| Fries Soda" gives
            // no burger slots and two sides, and a trailing "|" gives no sides.
            string[] parts = Trays[i].Split('|');
            tray.Burger = Slots(t, parts[0]);
            // Both fields get the same array.
            tray.SideOrder = tray.SideOrders = Slots(t, parts[1]);
            tray.DrinkOrder = new OrderItemInfo[0];
            Resources.Register(t.name, t);
        }
        // Levels are counted from 1; Levels[0] is never played.
        GM.Levels = new[] { new Level { Dishes = new int[0] }, new Level { Dishes = new[] { 1, 7 } }, new Level { Dishes = new[] { 6, 3 } }, new Level { Dishes = new[] { 2, 4, 5 } } };
        // The first frame wakes and starts the scripts of the active objects; the inactive cars,
        // popups and slots wait until they are switched on.
        Engine.Frame();
    }

    /// <summary>
    /// Parses words such as "Baked_Product:Burger!": a trailing ! sets IsNeeded and the part after
    /// : is the secondary type. Each slot gets a hidden child of the tray named after its last
    /// part, for example Burger for Baked_Product:Burger and Cheese for Cheese.
    /// </summary>
    static OrderItemInfo[] Slots(GameObject tray, string spec)
    {
        // Empty entries are dropped, so an empty spec gives no slots.
        return spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w =>
        {
            string[] p = w.TrimEnd('!').Split(':');
            return new OrderItemInfo
            {
                Object = Make(p.Last(), 0, 0, 0, tray.transform, "Untagged", false),
                Type = Enum.Parse<AllTypes>(p[0]),
                SecondaryType = p.Length > 1 ? Enum.Parse<SecondaryType>(p[1]) : SecondaryType.None,
                IsNeeded = w.EndsWith("!")
            };
        }).ToArray();
    }

    /// <summary>
    /// Runs one typed command; false once the game is to end.
    /// </summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty line reaches default, whose FormatException makes Main print the usage.
        switch (w.Length == 0 ? "" : w[0])
        {
            case "click":
            case "drop":
                // "Tray" means the current tray while there is one; any other name is looked up
                // among active objects.
                GameObject target = w[1] == "Tray" && GM.CurrentTray != null ? GM.CurrentTray.gameObject : GameObject.Find(w[1]);
                if (target == null)
                {
                    Console.WriteLine("nothing named " + w[1] + " on screen");
                    break;
                }
                // The offset from the camera is added back onto the camera's x and y by
                // ScreenPointToRay, so the ray starts at the target's x and y. With the camera at
                // (0, 1, -10) and Grill at (0, 0, 5), the mouse is (0, -1, 15) and the ray starts
                // at (0, 0, -10).
                Input.mousePosition = target.transform.position - Camera.main.transform.position;
                // click presses the button for one frame and drop releases it; both flags are
                // cleared at the end of that frame.
                Input.SetMouseButton(w[0] == "click");
                Engine.Frame();
                break;
            case "wait":
                // A frame is 0.02 s, so "wait 1.5" runs 75 frames and a wait below 0.01 runs none;
                // the number always uses '.' as its decimal point.
                for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "button":
                Button(w[1], w.Length > 2 ? w[2] : null);
                break;
            case "quit":
                return false;
            default:
                throw new FormatException();
        }
        // A script that called Application.Quit during this command ends the loop.
        return !Application.Quitting;
    }

    // A UI button: a public method of a component on the GrillManager object.
    static void Button(string method, string arg)
    {
        // Searched in this order, so a name found on GrillManager is used before the same name on
        // the other three.
        foreach (object target in new object[] { GM, GM.GCM, GM.GAM, GM.AM })
        {
            MethodInfo m = target.GetType().GetMethod(method);
            if (m != null)
            {
                try
                {
                    // Each parameter gets the one argument converted to its type: "button
                    // SwitchCameraPosition 2" passes the int 2. A method without parameters
                    // ignores the argument, and a missing argument where an int is needed throws
                    // InvalidCastException, which Main answers with the usage line.
                    m.Invoke(target, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the method is printed, and the frame below still
                    // runs.
                    Console.WriteLine(e.InnerException);
                }
                // One frame runs after the call, as for click and drop.
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine("no button " + method);
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    public static string Screen()
    {
        // The line starts, for example, with "screen: camera 1 | popups: POP_Start".
        string s = "screen: camera " + GM.GCM.CameraPosition + " | popups:" + string.Concat(Popups.Where(p => p.activeSelf).Select(p => " " + p.name));
        if (GM.Paused)
        {
            s += " (paused)";
        }
        if (Fader.enabled)
        {
            s += " | fade " + Fader.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        }
        // The car is shown only while it is active, with its z position.
        if (GM.CurrentCustomer != null && GM.CurrentCustomer.gameObject.activeSelf)
        {
            s += " | " + GM.CurrentCustomer.gameObject.name + " at z " + GM.CurrentCustomer.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture);
        }
        if (GM.TrayTimerGO.activeSelf)
        {
            // The timer's fill is read from its FillCircle child.
            s += " | timer " + GM.TrayTimerGO.transform.Find("FillCircle").GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }
        Tray tray = GM.CurrentTray;
        if (tray != null)
        {
            s += " | " + tray.gameObject.name + (tray.TrayInPlace ? "" : " moving") + ":" + Slots(tray.Burger) + " | sides:" + Slots(tray.SideOrders);
        }
        s += " | grill " + GM.ItemsOnGrill_Burger + " burger, " + GM.ItemsOnGrill_HotDog + " hotdog, " + GM.ItemsOnGrill_FishBurger + " fishburger, " + GM.ItemsOnGrill_PanCake + " pancake:";
        // Lists every spot item that is active together with its parents, marked baked or baking.
        s += string.Concat(GM.GrillSpots.SelectMany(spot => spot.ItemsInSpot).Where(i => i.gameObject.activeInHierarchy).Select(i => " " + i.gameObject.name + (i.Baked ? " baked" : " baking")));
        // Bowl arrows, then grill spot arrows, then drag arrows; only those active in the
        // hierarchy are shown.
        IEnumerable<GameObject> arrows = GM.GAM.Bowls.Select(b => b.Arrow).Concat(GM.GrillSpots.Select(spot => spot.GrillSpotArrow)).Concat(GM.GAM.DragArrows);
        s += " | arrows:" + string.Concat(arrows.Where(a => a.activeInHierarchy).Select(a => " " + a.name));
        if (GM.DraggingObjectID != AllTypes.None)
        {
            s += " | dragging " + GM.DraggingObjectID + (GM.DraggingObjectSecondaryID == SecondaryType.None ? "" : ":" + GM.DraggingObjectSecondaryID);
        }
        return s;
    }

    /// <summary>
    /// Each slot as Type, then :Secondary if it has one, then + if Added or - if not, such as "
    /// Buns- Baked_Product:Burger+".
    /// </summary>
    static string Slots(OrderItemInfo[] slots)
    {
        return string.Concat(slots.Select(o => " " + o.Type + (o.SecondaryType == SecondaryType.None ? "" : ":" + o.SecondaryType) + (o.Added ? "+" : "-")));
    }
}
