/*
 * Drives one pooled scroll tile. Setting Index looks the item up through Parser, puts the item's
 * thumbnail material on the tile and shows its price and new badge. A first tap through
 * showBuyButton raises the buy child, and a second tap while it is shown tries the purchase. Awake
 * finds the child objects by name, so the prefab must carry children with those exact names before
 * Index is set. Before one tile's buy child is raised, the buy children of all tiles are lowered
 * through the scroll component on scroll_Camera.
 */
using UnityEngine;
using System;

public class QuadItem : MonoBehaviour
{
	int index = 0; // index of current object in scroll
	public int Index
	{
		get { return index; }
		set
		{

			index = value; // set index 
			// The item is read again on each assignment; when its thumbnail is null, nothing shown
			// on the tile is changed.
			myItem = Parser.getItem(index); // parsing data from Parser script

			if (myItem.thumbnail != null) {
				// The last four characters of the thumbnail name are cut off to form the material
				// path, so "shirt.png" would load "ThumbMaterial/shirt".
				Material tempMaterial = Resources.Load<Material> ("ThumbMaterial/" + myItem.thumbnail.Substring(0,myItem.thumbnail.Length-4)); // get the thumbnail from Resources/ThumbMaterial
				// by the thumbnail we will change the material to quad item

	            gameObject.renderer.material = tempMaterial;

				// Both price objects and the buy child are hidden first, so a recycled tile does
				// not keep the previous item's state; the branch below turns back on only what
				// this item needs.
				cena.SetActive (false);
				cenaSpustena.SetActive (false);

				buy.renderer.enabled = false;
				buy.transform.GetChild (0).renderer.enabled = false;

				if (!myItem.isFree) {
	                int tempSingleItemPrice = myItem.price;
					cenaSpustena.SetActive (true);

	                (cena.GetComponent("TextMesh") as TextMesh).text = tempSingleItemPrice.ToString();

	                // The sale price uses integer math: a price of 99 at 10 percent gives
	                // 99*90/100 = 89. In that case cena, which holds the full price, is shown
	                // beside it.
	                if(Parser.onSalePercent != 0){
	                    tempSingleItemPrice = tempSingleItemPrice * (100 - Parser.onSalePercent)/100;
	                    cena.SetActive(true);
	                }
	                (cenaSpustena.GetComponent("TextMesh") as TextMesh).text = tempSingleItemPrice.ToString();

				}
	            if (myItem.isNew)
	            {
	                newBedz.SetActive(true);
	            }
	            else
	            {
	                newBedz.SetActive(false);
	            }
			}
		}
	}

    // Local private variables 
    GameObject cenaSpustena; 
    GameObject cena;
	GameObject buy;
	GameObject buyPartikli;
    GameObject newBedz;
	struct_Item myItem; // Refference to thumbnail item
    struct_Item currentItem;

	/// <summary>
	/// Some simple functions to do
	/// </summary>
	void Awake(){ // Awake je kad se skripta pokrene
        cenaSpustena = gameObject.transform.FindChild("Cena spustena").gameObject;
		cena = gameObject.transform.FindChild ("Cena").gameObject;
		buy = gameObject.transform.FindChild ("BUY").gameObject;
		buyPartikli = gameObject.transform.FindChild("coins buy").gameObject;
        newBedz = gameObject.transform.FindChild("Kartica pokloni_1").gameObject;
	}
	void Start () {
	}
	
	void Update () {
	}

	public void showBuyButton(struct_Item tempItem){
        if (tempItem.isNew)
        {
            // The PlayerPrefs key "new" plus the thumbnail name is deleted, and Save writes that
            // change at once.
            tempItem.isNew = false;
            newBedz.SetActive(false);
            PlayerPrefs.DeleteKey("new" + tempItem.thumbnail);
            PlayerPrefs.Save();
        }
        currentItem = tempItem;
        // A visible buy child means this is the second tap on the same tile, so the purchase is
        // tried directly.
        if (buy.renderer.enabled)
        {
            KliknutAnimacijaGotova();
        }
        else
        {
			// The buy children of all tiles are lowered first, so only this tile ends up showing
			// its buy child.
			GameObject.Find("scroll_Camera").GetComponent<HorizontalMultyScroll>().resetBuyRendererInScrolls();
            buy.renderer.enabled = true;
            buy.animation.Play("BUY izlazi");
            SoundManager.PlayClick();
        }
	}
    public void KliknutAnimacijaGotova()
    {
		// Parser.buyItem decides the outcome: on success MainClass gets this tile's index and the
		// price objects are hidden, otherwise the in-app view is opened.
		bool tempBuyStatus = Parser.buyItem(currentItem);

        if (tempBuyStatus) // if is free to buy
        {
            Debug.Log("Kupio si !!!!");
            GameObject.Find("Main Camera").GetComponent<MainClass>().itemClicked(index);
            cena.SetActive(false);
            cenaSpustena.SetActive(false);
            buy.animation.Play("Buy se sklanja");
            buyPartikli.particleSystem.Emit(30);
            SoundManager.PlayBuy();
        }
        else
        {
			GameObject.Find("Main Camera").GetComponent<MainClass>().showInApp (true);
			SoundManager.PlayClick();
        }
    }
	/// <summary>
	/// Plays "Buy se sklanja" only when the buy child is shown, so tiles whose buy child is hidden
	/// are left as they are.
	/// </summary>
	public void resetBuy () {
		if (buy.renderer.enabled)
        {
            buy.animation.Play("Buy se sklanja");
        }
    }
    public void setFont(Font font)
    {
        buy.transform.GetChild(0).TextMesh().font = font;
        buy.transform.GetChild(0).renderer.material = font.material;
        buy.transform.GetChild(0).GetComponent<TextMesh>().text = LanguageManager.buy;
        buy.transform.GetChild(0).TextMesh().characterSize = 0.01f;
        setFontSize();
    }

    public void setFontSize()
    {
        // Font fitting runs only while the buy child's parent is active; both setFont and
        // Scroll.resetPosition call this.
        if (buy.transform.parent.gameObject.activeSelf) {
            buy.transform.GetChild(0).TextMesh().AdjustFontSize(true, true);
        }
    }
}
