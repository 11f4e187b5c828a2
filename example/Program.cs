// The start: builds the shop scene as the Unity scene holds it, then runs the commands typed on stdin.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each name gives an object called "Sound" plus the name, holding an AudioSource, and Show
    /// prints their play counts in this order.
    /// </summary>
    static readonly string[] sounds = { "Click", "Shutter", "Stars", "Buy", "Popout", "Poeni" };

    public static void Main(string[] args)
    {
        // Only a first argument of exactly "vertical" picks the vertical scroll with one column;
        // anything else, or no argument, gives the horizontal scroll with three columns.
        bool vertical = args.Length > 0 && args[0] == "vertical";
        Build(vertical, vertical ? 1 : 3);
        string line;
        // Each stdin line is one command, and the loop ends at end of input; Run ends its own
        // output lines, so Write adds no newline.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                // A bad command, such as a missing or non-numeric argument, prints the exception
                // message, and the loop goes on with the next line.
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Build(bool vertical, int columns)
    {
        // Invariant culture makes float.Parse and the 0.00 formats in Show use a dot, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clearing first drops every object, script, coroutine and PlayerPrefs key and resets the
        // clock, so Build can be called again for a fresh scene.
        Scene.Clear();
        foreach (string sound in sounds)
            new GameObject("Sound" + sound).AddComponent<AudioSource>();
        new GameObject("SoundManager").AddComponent<SoundManager>();

        // InApp starts inactive, and Show reports whether GameObject.Find sees it, which happens
        // only once something has switched it on.
        GameObject inApp = new GameObject("InApp");
        inApp.SetActive(false);
        GameObject mainCamera = new GameObject("Main Camera");
        // The tag makes Camera.main return this camera.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0f, 0f, -10f);
        mainCamera.AddComponent<Camera>();
        // The object is active, so MainClass wakes at once: its Awake fills Parser.items, which
        // sizeOfAllItems reads below, and its OnEnable subscribes to the scroll's clicks.
        mainCamera.AddComponent<MainClass>().inAppScreen = inApp;

        // The tile prefab, kept out of the scene as a prefab asset is.
        GameObject tile = new GameObject("item");
        // The prefab is inactive, so the QuadItem added below does not wake on the prefab itself;
        // each clone wakes when Instantiate activates it.
        tile.SetActive(false);
        tile.AddComponent<Renderer>();
        tile.AddComponent<BoxCollider>();
        // Show prints this text as the "was" price and "Cena spustena" as the current price, each
        // as - while hidden.
        Text(tile, "Cena", 0.4f);
        Text(tile, "Cena spustena", -0.4f);
        GameObject buy = Child(tile, "BUY", 0f);
        buy.transform.localScale = new Vector3(0.8f, 0.3f, 1f);
        buy.AddComponent<Renderer>();
        buy.AddComponent<Animation>();
        Text(buy, "Text", 0f);
        Child(tile, "coins buy", 0f).AddComponent<ParticleSystem>();
        Child(tile, "Kartica pokloni_1", 0.4f);
        tile.AddComponent<QuadItem>();

        // The holder puts the scroll camera's left edge at the first tile's, which the scroll pins
        // 0.34 in from the main camera's right edge.
        GameObject holder = new GameObject("scroll_Holder");
        // With the default orthographicSize 5 on a 540x960 screen, each camera is 5 * 540 / 960 =
        // 2.8125 units half-wide. A unit-wide tile centred 0.34 in from the main camera's right
        // edge sits at 2.4725, so its left edge is at 1.9725, which is 4.785 - 2.8125.
        holder.transform.position = new Vector3(4.785f, 0f, -10f);
        GameObject scrollCamera = Child(holder, "scroll_Camera", 0f);
        scrollCamera.AddComponent<Camera>();
        HorizontalMultyScroll scroll = scrollCamera.AddComponent<HorizontalMultyScroll>();
        scroll.go_scrollHolder = holder;
        scroll.prefabItem = tile;
        scroll.isVertical = vertical;
        // Each column pools eight tiles. MainClass finds a clicked tile by the name "item" + index
        // % columns + "_" + index / columns % 8, so with three columns index 7 gives item1_2.
        scroll.sizePoolOfScroll = 8;
        scroll.sizeOfAllItems = Parser.items.Count;
        for (int i = 0; i < columns; i++)
        {
            GameObject column = new GameObject("Column" + i);
            // The vertical layout puts its single column at y 4.4; the horizontal one stacks rows
            // at 1.1, 0 and -1.1.
            column.transform.position = new Vector3(0f, vertical ? 4.4f : 1.1f - 1.1f * i, 0f);
            column.AddComponent<BoxCollider>();
            scroll.listScrollsGameObject.Add(column);
        }

        GameObject messages = new GameObject("Messages");
        messages.transform.position = new Vector3(0f, 4f, 0f);
        GameObject panel = Child(messages, "Panel", 0f);
        panel.transform.localScale = new Vector3(4f, 0.6f, 1f);
        panel.AddComponent<Renderer>();
        panel.AddComponent<Animator>().length = 2f;
        Text(panel, "Text", 0f);
        messages.AddComponent<SystemMessaging>().checkAddress = "http://localhost/";

        GameObject list = new GameObject("ItemList");
        list.transform.position = new Vector3(-1.5f, 0f, 0f);
        SkrolujPredmete drag = list.AddComponent<SkrolujPredmete>();
        // These are the limits for the drag script, and Show prints the list's y so that a drag
        // can be checked against them.
        drag.upperLimit = 3f;
        drag.lowerLimit = -3f;
        // The five items sit at local y 3.3 - 1.1 * i, that is 2.2, 1.1, 0, -1.1 and -2.2, each
        // with a collider for the raycast.
        for (int i = 1; i <= 5; i++)
            Child(list, "Item" + i, 3.3f - 1.1f * i).AddComponent<BoxCollider>();

        // Ten frames run every Start. MainClass.Start waits one frame and then starts setScroll,
        // so the list is laid out before the first command is read.
        Run("frames 10");
    }

    /// <summary>
    /// The parent is set before localPosition, so y is relative to the parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0f, y, 0f);
        return child;
    }

    /// <summary>
    /// The Renderer lets the text report bounds, which AdjustFontSize reads for both the text and
    /// its parent.
    /// </summary>
    static void Text(GameObject parent, string name, float y)
    {
        GameObject text = Child(parent, name, y);
        text.AddComponent<Renderer>();
        text.AddComponent<TextMesh>();
    }

    static HorizontalMultyScroll Scroll()
    {
        // Find skips inactive objects, so this throws NullReferenceException when the scroll
        // camera is not active.
        return GameObject.Find("scroll_Camera").GetComponent<HorizontalMultyScroll>();
    }

    public static string Run(string line)
    {
        // Words are split on single spaces, so doubled spaces give empty words and a parse error.
        // rest keeps the text after the command word with its inner spaces: "message Hello world"
        // gives "Hello world".
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "down":
            case "move":
            case "up":
                // down and move hold the button, and up releases it; then one frame runs. Frame
                // copies mouseDown to wasDown at its end, so "down" after "up" counts as a
                // button-down in that frame, and a following "move" counts only as a held button.
                Input.mouseDown = words[0] != "up";
                // Positions are screen pixels on the 540x960 screen, with the origin at the bottom
                // left.
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                Scene.Frame();
                return "";
            case "frames":
                // A count of zero or less runs no frame.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Scene.Frame();
                return "";
            case "list":
                // This starts setScroll with N items, as MainClass.Start does. Its first step runs
                // at once, and the rest runs in later frames.
                Scroll().StartCoroutine("setScroll", int.Parse(words[1]));
                return "";
            case "font":
                // The font and its material both take the given name.
                Font font = new Font();
                font.name = rest;
                font.material = new Material();
                font.material.name = rest;
                Scroll().setBuyFont(font);
                return "";
            case "message":
                SystemMessaging.Show.RegularMessage(rest);
                return "";
            case "sound":
                // The name is appended to "Play" and called as a public, static, parameterless
                // SoundManager method. An unknown name makes GetMethod return null, and the call
                // throws.
                typeof(SoundManager).GetMethod("Play" + rest).Invoke(null, null);
                return "";
            case "online":
                SystemMessaging.Show.checkAddress = rest;
                // The address the check uses is set first, then the check's result is printed.
                return SystemMessaging.CheckForInternetConnection() + "\n";
            case "show":
                return Show();
        }
        // Unknown commands get this help text, and so does an empty line, whose first word is
        // empty.
        return "commands: down X Y, move X Y, up X Y, frames N, list N, font NAME, message TEXT, sound NAME, online URL, show\n";
    }

    static string Show()
    {
        StringBuilder text = new StringBuilder();
        HorizontalMultyScroll scroll = Scroll();
        Camera camera = scroll.gameObject.camera;
        // The position is local to scroll_Holder, so it is the camera's offset from the holder.
        text.AppendFormat("scroll camera {0:0.00} {1:0.00}\n", camera.transform.localPosition.x, camera.transform.localPosition.y);
        foreach (GameObject column in scroll.listScrollsGameObject)
            for (int i = 0; i < column.transform.childCount; i++)
            {
                GameObject tile = column.transform.GetChild(i).gameObject;
                // Pool tiles the scroll has hidden are skipped.
                if (!tile.activeSelf)
                    continue;
                // The position is the tile's world position seen through the scroll camera,
                // printed below in whole pixels.
                Vector3 at = camera.WorldToScreenPoint(tile.transform.position);
                GameObject buy = tile.transform.FindChild("BUY").gameObject;
                text.AppendFormat("{0} index {1} at {2:0} {3:0} material {4} price {5} was {6} new {7} buy {8} {9}\n",
                    tile.name, tile.GetComponent<QuadItem>().Index, at.x, at.y, tile.renderer.material == null ? "-" : tile.renderer.material.name,
                    Price(tile, "Cena spustena"), Price(tile, "Cena"), tile.transform.FindChild("Kartica pokloni_1").gameObject.activeSelf,
                    buy.renderer.enabled, buy.animation.played);
            }
        GameObject panel = GameObject.Find("Panel");
        // coins prints 0 when the key was never set.
        text.AppendFormat("worn {0} coins {1} in-app {2}\n", GameObject.Find("Main Camera").GetComponent<MainClass>().wornItem, PlayerPrefs.GetInt("coins"), GameObject.Find("InApp") != null);
        // showing is true while the panel's Animator is in the SystemMesage state. With length 2
        // set in Build, that lasts 100 frames of 0.02 seconds after the state is played.
        text.AppendFormat("message \"{0}\" showing {1}\n", panel.transform.GetChild(0).GetComponent<TextMesh>().text, panel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("SystemMesage"));
        text.Append("sounds");
        foreach (string sound in sounds)
            text.AppendFormat(" {0} {1}", sound, GameObject.Find("Sound" + sound).audio.played);
        text.AppendFormat("\nitem list {0:0.00}\n", GameObject.Find("ItemList").transform.position.y);
        return text.ToString();
    }

    static string Price(GameObject tile, string name)
    {
        GameObject price = tile.transform.FindChild(name).gameObject;
        // A hidden price text prints as -.
        return price.activeSelf ? price.GetComponent<TextMesh>().text : "-";
    }
}
