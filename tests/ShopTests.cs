/*
 * Tests a shop scene by rebuilding it with Program.Build and driving it with text commands through
 * Program.Run: pointer down, move and up at screen points, frame steps, list reloads, fonts,
 * messages, sounds and connection checks. After the commands, each test looks up scene objects by
 * name and checks their state. The helpers read a tile's children: price labels, new badge, BUY
 * button and sound counters. Test parallelization is turned off because all tests share one scene,
 * found through GameObject.Find, and one PlayerPrefs store.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so every test starts from a freshly built scene
    /// with these arguments.
    /// </summary>
    public ShopTests()
    {
        Program.Build(false, 3);
    }

    /// <summary>
    /// Each string is sent as its own command, in order, and any output is dropped.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static string Child(string tile, string child)
    {
        // An inactive label gives null, so tests can assert that a price is hidden with
        // Assert.Null.
        GameObject price = Find(tile).transform.FindChild(child).gameObject;
        return price.activeSelf ? price.GetComponent<TextMesh>().text : null;
    }

    static bool Badge(string tile)
    {
        return Find(tile).transform.FindChild("Kartica pokloni_1").gameObject.activeSelf;
    }

    static Renderer Buy(string tile)
    {
        return Find(tile).transform.FindChild("BUY").renderer;
    }

    static int Played(string sound)
    {
        return Find("Sound" + sound).audio.played;
    }

    static TextMesh MessageText()
    {
        return Find("Panel").transform.GetChild(0).GetComponent<TextMesh>();
    }

    // Item k in column k % 3, row k / 3, for the rows the pool holds at the top of the list.
    static void AssertFirstRowsShown()
    {
        // For example, tile item1_2 must hold index 2 * 3 + 1 = 7.
        for (int column = 0; column < 3; column++)
            for (int slot = 0; slot < 8; slot++)
                Assert.Equal(slot * 3 + column, Find("item" + column + "_" + slot).GetComponent<QuadItem>().Index);
    }

    static Vector3 ScrollCamera()
    {
        return Find("scroll_Camera").transform.localPosition;
    }

    [Fact]
    public void TilesShowTheirItemsByColumnAndRow()
    {
        AssertFirstRowsShown();
        Assert.Equal("dress01", Find("item0_0").renderer.material.name);
        // The first item has no discounted price, so that label is inactive and reads null.
        Assert.Null(Child("item0_0", "Cena spustena"));
        Assert.Equal("shoes01", Find("item0_1").renderer.material.name);
        // A discounted item shows the lower price, 64, beside its regular price, 80.
        Assert.Equal("64", Child("item0_1", "Cena spustena"));
        Assert.Equal("80", Child("item0_1", "Cena"));
        Assert.True(Badge("item1_0"));
        Assert.False(Badge("item0_1"));

        Program.Build(true, 2);
        // After a vertical rebuild, item0_0 and item1_0 share a row, one step of 1.05 apart on x.
        Assert.Equal(Find("item0_0").transform.position.y, Find("item1_0").transform.position.y, 3);
        Assert.Equal(Find("item0_0").transform.position.x + 1.05f, Find("item1_0").transform.position.x, 3);
    }

    [Fact]
    public void NewListRewindsAndHidesTilesPastItsEnd()
    {
        // A drag of 351 pixels to the left scrolls the list, then "list 5" loads five items, which
        // must bring the camera back to 0.
        Run("down 451 480", "move 300 480", "move 100 480", "up 100 480", "frames 20", "list 5");
        Assert.Equal(0f, ScrollCamera().x);
        Run("frames 10");
        // Row 1, column 1 gives 1 * 3 + 1 = 4, the last index in a five-item list; tiles for
        // indices 5 and 6 no longer exist.
        Assert.Equal(4, Find("item1_1").GetComponent<QuadItem>().Index);
        Assert.Null(Find("item2_1"));
        Assert.Null(Find("item0_2"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DragMovesTheScrollThenItGlidesAndSpringsBack(bool vertical)
    {
        Program.Build(vertical, vertical ? 1 : 3);
        // Maps a distance along the scroll axis to a screen point. In vertical mode y is counted
        // down from 902, and offset flips the sign of y so both modes read the same way.
        Func<int, string> at = along => vertical ? "48 " + (902 - along) : (48 + along) + " 480";
        Func<float> offset = () => vertical ? -ScrollCamera().y : ScrollCamera().x;
        // Dragging 200 pixels from the start pulls the offset below -0.3, past the start edge;
        // after release it must spring back to near 0 within 200 frames.
        Run("down " + at(0), "move " + at(100), "move " + at(200));
        Assert.True(offset() < -0.3f);
        Run("up " + at(200), "frames 200");
        Assert.True(Math.Abs(offset()) < 0.01f);

        // On release the offset has already moved forward, and after 5 more frames it is larger
        // still, so the list keeps gliding.
        Run("down " + at(403), "move " + at(300), "move " + at(200), "up " + at(200));
        float released = offset();
        Assert.True(released > 0.3f);
        Run("frames 5");
        Assert.True(offset() > released);
        Run("frames 200");
        float stopped = offset();
        Run("frames 20");
        // Exact equality after 20 more frames shows that the glide has fully stopped, not just
        // slowed.
        Assert.Equal(stopped, offset());
    }

    [Fact]
    public void ScrollingRecyclesTilesForwardAndBack()
    {
        // Thirty-one items fill rows 0 to 10, and the long left drag scrolls near the end. Slot 0
        // now holds row 8 (index 24), slot 3 still holds row 3 (index 9), and the slot-2 tiles for
        // indices 31 and 32 are removed because they lie past the list.
        Run("list 31", "frames 10", "down 451 480", "move 300 480", "move 100 480", "move -100 480", "move -300 480", "move -500 480", "move -700 480", "up -700 480", "frames 200");
        Assert.True(ScrollCamera().x > 5.9f);
        Assert.Equal(24, Find("item0_0").GetComponent<QuadItem>().Index);
        Assert.Equal("jacket04", Find("item0_2").renderer.material.name);
        Assert.Null(Find("item1_2"));
        Assert.Null(Find("item2_2"));
        Assert.Equal(9, Find("item0_3").GetComponent<QuadItem>().Index);

        // Dragging all the way back returns the camera to 0 and restores the starting tile
        // mapping.
        Run("down 100 480", "move 300 480", "move 500 480", "move 700 480", "move 900 480", "move 1100 480", "move 1300 480", "up 1300 480", "frames 200");
        Assert.True(Math.Abs(ScrollCamera().x) < 0.01f);
        AssertFirstRowsShown();
    }

    [Fact]
    public void TapWearsFreeItemsAndBuysPaidOnes()
    {
        MainClass main = Find("Main Camera").GetComponent<MainClass>();
        // Tapping this point wears item 0 at once, with no purchase.
        Run("down 48 586", "up 48 586");
        Assert.Equal(0, main.wornItem);

        // Tapping a paid tile opens its BUY button with the "BUY izlazi" animation and plays one
        // click.
        Run("down 48 480", "up 48 480");
        Assert.True(Buy("item1_0").enabled);
        Assert.Equal("BUY izlazi", Buy("item1_0").gameObject.animation.played);
        Assert.Equal(1, Played("Click"));
        // Tapping another tile closes the open button and opens the new one.
        Run("down 149 480", "up 149 480");
        Assert.Equal("Buy se sklanja", Buy("item1_0").gameObject.animation.played);
        Assert.Equal("BUY izlazi", Buy("item1_1").gameObject.animation.played);

        // Tapping the open button without enough coins opens InApp and wears nothing; every tap so
        // far has played a click, giving 3.
        Run("down 149 480", "up 149 480");
        Assert.NotNull(Find("InApp"));
        Assert.Equal(0, main.wornItem);
        Assert.Equal(3, Played("Click"));

        // With 250 coins the purchase leaves 50, so it cost 200. Both price labels then hide, the
        // button closes, 30 coin particles are emitted and the Buy sound plays.
        PlayerPrefs.SetInt("coins", 250);
        Run("down 149 480", "up 149 480");
        Assert.Equal(4, main.wornItem);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Null(Child("item1_1", "Cena spustena"));
        Assert.Null(Child("item1_1", "Cena"));
        Assert.Equal("Buy se sklanja", Buy("item1_1").gameObject.animation.played);
        Assert.Equal(30, Find("item1_1").transform.FindChild("coins buy").gameObject.particleSystem.emitted);
        Assert.Equal(1, Played("Buy"));
    }

    [Fact]
    public void DragOffTheTileCancelsTheTapAndClosesBuyButtons()
    {
        // Pressing on one tile and releasing over another is not a tap, so nothing is worn, and
        // the open BUY button closes.
        Run("down 48 480", "up 48 480", "down 149 586", "move 60 586", "up 48 586");
        Assert.Equal(-1, Find("Main Camera").GetComponent<MainClass>().wornItem);
        Assert.Equal("Buy se sklanja", Buy("item1_0").gameObject.animation.played);
    }

    [Fact]
    public void NewBadgeStaysOffOnceTapped()
    {
        // Tapping clears the tile's new badge.
        Run("down 48 480", "up 48 480");
        Assert.False(Badge("item1_0"));
        // After a reload, index 1 keeps its badge off while index 4 still shows its own.
        Run("list 32", "frames 10");
        Assert.False(Badge("item1_0"));
        Assert.True(Badge("item1_1"));
    }

    [Fact]
    public void BuyFontFitsTheButton()
    {
        // Switching the font must also switch the text material, keep the label "BUY" and give a
        // text width of 0.8.
        Run("font Arial");
        Transform text = Find("item2_5").transform.FindChild("BUY").GetChild(0);
        Assert.Equal("Arial", text.GetComponent<TextMesh>().font.name);
        Assert.Equal("Arial", text.renderer.material.name);
        Assert.Equal("BUY", text.GetComponent<TextMesh>().text);
        Assert.Equal(0.8f, text.renderer.bounds.size.x, 3);
    }

    [Fact]
    public void MessageWaitsForTheOneShowing()
    {
        // The second message waits in line: "First" is still shown after 61 frames, and "Second"
        // has replaced it by frame 131.
        Run("message First", "message Second", "frames 1");
        TextMesh text = MessageText();
        Assert.Equal("First", text.text);
        Assert.Equal(0.6f, text.renderer.bounds.size.y, 3);
        Run("frames 60");
        Assert.Equal("First", text.text);
        Run("frames 70");
        Assert.Equal("Second", text.text);
    }

    [Fact]
    public void EachPlayMethodPlaysItsSound()
    {
        // Each pair is a command name and the sound object it must play; Thumbnail plays Click and
        // Category plays Stars.
        string[,] sounds = { { "Click", "Click" }, { "Shutter", "Shutter" }, { "Stars", "Stars" }, { "Buy", "Buy" }, { "Popout", "Popout" }, { "Poeni", "Poeni" }, { "Thumbnail", "Click" }, { "Category", "Stars" } };
        for (int i = 0; i < sounds.GetLength(0); i++)
        {
            int before = Played(sounds[i, 1]);
            Run("sound " + sounds[i, 0]);
            Assert.Equal(before + 1, Played(sounds[i, 1]));
        }
    }

    [Fact]
    public void ConnectionCheckAnswersFromItsAddress()
    {
        // Port 0 makes the system pick a free port. The background task accepts one connection,
        // answers one request and closes.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(() =>
        {
            using (Socket client = listener.AcceptSocket())
            {
                client.Receive(new byte[4096]);
                client.Send(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        });
        Assert.Equal("True\n", Program.Run("online http://127.0.0.1:" + port + "/"));
        Stopwatch silent = Stopwatch.StartNew();
        // The listener gets no second accept, so this check must return False within 10 seconds
        // instead of hanging.
        Assert.Equal("False\n", Program.Run("online http://127.0.0.1:" + port + "/"));
        Assert.True(silent.Elapsed.TotalSeconds < 10);
        listener.Stop();

        // Once the listener has stopped the connection fails, and after one frame the failure
        // appears as the "No Connection!" message.
        Assert.Equal("False\n", Program.Run("online http://127.0.0.1:" + port + "/"));
        Run("frames 1");
        Assert.Equal("No Connection!", MessageText().text);
    }

    [Fact]
    public void ItemListMovesOnlyWhenTheDragPassesOverAnItem()
    {
        // A drag that starts on an item moves ItemList up, and it keeps moving after release. A
        // drag from 400,100 then leaves it where it stopped.
        Run("down 126 586", "move 126 620", "move 126 700", "up 126 700");
        float moved = Find("ItemList").transform.position.y;
        Assert.True(moved > 0f);
        Run("frames 100");
        float stopped = Find("ItemList").transform.position.y;
        Assert.True(stopped > moved);
        Run("down 400 100", "move 400 300", "up 400 300", "frames 50");
        Assert.Equal(stopped, Find("ItemList").transform.position.y, 2);

        Program.Build(false, 3);
        // A much longer drag must still leave ItemList at or below upperLimit.
        Run("down 126 586", "move 126 700", "move 126 1100", "up 126 1100", "frames 100");
        Assert.True(Find("ItemList").transform.position.y <= Find("ItemList").GetComponent<SkrolujPredmete>().upperLimit);
    }
}
