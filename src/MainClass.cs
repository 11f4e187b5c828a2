using UnityEngine;
using System.Collections;

/// <summary>
/// Rule script of the shop: a free or bought item that is tapped is worn; a paid one opens its buy button.
/// </summary>
public class MainClass : MonoBehaviour
{
    public GameObject inAppScreen; // in-app purchase screen, shown when the coins are too few
    public int wornItem = -1; // index of the item the doll wears

    void Awake()
    {
        Parser.load();
    }

    void OnEnable()
    {
        HorizontalMultyScroll.OnClicked += itemClicked;
    }

    void OnDisable()
    {
        HorizontalMultyScroll.OnClicked -= itemClicked;
    }

    IEnumerator Start()
    {
        // Waits a frame, so the scroll has made its columns before the list is laid out.
        yield return null;
        GameObject.Find("scroll_Camera").GetComponent<HorizontalMultyScroll>().StartCoroutine("setScroll", Parser.items.Count);
    }

    public void itemClicked(int index)
    {
        struct_Item item = Parser.getItem(index);
        if (item.isFree)
        {
            wornItem = index;
            return;
        }
        // Row r of a column is in pool slot r % pool, and the slot names the tile.
        HorizontalMultyScroll scroll = GameObject.Find("scroll_Camera").GetComponent<HorizontalMultyScroll>();
        int columns = scroll.listScrollsGameObject.Count;
        GameObject.Find("item" + index % columns + "_" + index / columns % scroll.sizePoolOfScroll).GetComponent<QuadItem>().showBuyButton(item);
    }

    public void showInApp(bool show)
    {
        inAppScreen.SetActive(show);
    }
}
