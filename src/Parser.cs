using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item data of the shop, read from Resources/items.txt: the sale percent on its first line, then a line
/// an item: thumbnail, price (0 for free), new flag (1 or 0). Coins and bought items are kept in PlayerPrefs.
/// </summary>
public class Parser
{
    public static List<struct_Item> items = new List<struct_Item>();
    public static int onSalePercent = 0; // percent off every price, 0 when there is no sale

    public static void load()
    {
        items.Clear();
        string[] lines = Resources.Load<TextAsset>("items").text.Trim().Split('\n');
        onSalePercent = int.Parse(lines[0].Trim().Split(' ')[1]);
        // The new badges are set once, on the first start; a tap takes one off for good.
        bool firstStart = !PlayerPrefs.HasKey("newSet");
        for (int i = 1; i < lines.Length; i++)
        {
            string[] data = lines[i].Trim().Split(' ');
            struct_Item item = new struct_Item();
            item.thumbnail = data[0];
            item.price = int.Parse(data[1]);
            item.isFree = item.price == 0;
            if (firstStart && data[2] == "1")
                PlayerPrefs.SetInt("new" + item.thumbnail, 1);
            items.Add(item);
        }
        PlayerPrefs.SetInt("newSet", 1);
        PlayerPrefs.Save();
    }

    public static struct_Item getItem(int index)
    {
        if (index >= items.Count)
            return new struct_Item();
        struct_Item item = items[index];
        item.isFree = item.isFree || PlayerPrefs.HasKey("bought" + item.thumbnail);
        item.isNew = PlayerPrefs.HasKey("new" + item.thumbnail);
        return item;
    }

    public static bool buyItem(struct_Item item)
    {
        if (item.isFree)
            return true;
        int price = item.price * (100 - onSalePercent) / 100;
        int coins = PlayerPrefs.GetInt("coins");
        if (coins < price)
            return false;
        PlayerPrefs.SetInt("coins", coins - price);
        PlayerPrefs.SetInt("bought" + item.thumbnail, 1);
        PlayerPrefs.Save();
        return true;
    }
}
