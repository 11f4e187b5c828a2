using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain class owning one column's pool of tiles; HorizontalMultyScroll moves them as the view
/// scrolls.
/// </summary>
public class Scroll {
	public List<GameObject> listScrollItems = new List<GameObject>(); // List od GameObjects that we will recycle for a scroll

	public GameObject item; // refference to item prefab from HorizontalMultyScroll
	public GameObject go_scroll; // scroll gameobject

	private int sizeOfPool = 10; // size of recycle
	private bool isVertical = true; // is scroll vertical or horizontal
	private float sizeOfSpaceBetweenItem = 0.2f; // space between items in scroll

	private float sizeOfItem;
	private int column;
	private int columns; // number of columns in the scroll
	/// <summary>
	/// item is still null here, so this constructor throws as soon as it runs.
	/// </summary>
	public Scroll()
	{
		isVertical = true; 
		sizeOfPool = 10;
		sizeOfSpaceBetweenItem = 0.2f;

		sizeOfItem = isVertical ? item.transform.localScale.y : item.transform.localScale.x;

		setPositionInScroll ();
	}

	public Scroll(GameObject prefab, GameObject scrollGO, bool vertical, int col, int cols, int pool, float between)
	{
		column = col;
		columns = cols;
		item = prefab; 
		go_scroll = scrollGO;
		sizeOfPool = pool;
		isVertical = vertical;
		sizeOfSpaceBetweenItem = between;

		sizeOfItem = isVertical ? item.collider.bounds.size.y : item.collider.bounds.size.x;
		setPositionInScroll ();
	}
	void setPositionInScroll(){
		float currentOffset = 0f;
		for(int i = 0; i < sizeOfPool; i++){
            GameObject go = GameObject.Instantiate(item, new Vector3(0, 0, 0), item.transform.localRotation) as GameObject;
				// instantiate prefab and save in list
			

			listScrollItems.Add (go);
			// Must match the layer mask the raycast in HorizontalMultyScroll uses.
			go.layer = 8; // raycast layer
			go.transform.parent = go_scroll.transform;

			setItem (go, i, currentOffset);


			if (isVertical)
				currentOffset -= sizeOfSpaceBetweenItem + sizeOfItem;
			else
				currentOffset += sizeOfSpaceBetweenItem + sizeOfItem;

			// Tiles start hidden; resetPosition activates those within the list size.
			go.SetActive (false);
		}
	}
	void setItem(GameObject go, int i, float currentOffset){
		// Names must be unique, because taps are matched by the name the raycast returns and then
		// found with GameObject.Find.
		go.name = "item" + (column.ToString()) + "_" + i.ToString(); // set game name to item{column}_{i}
		((QuadItem) go.GetComponent ("QuadItem")).Index = i * columns + column; // set index for QuadItem script, and get other data for item {i thumbnail}

		if (isVertical) {
			go.transform.localPosition = new Vector3(0f,currentOffset, 0f); // set position of item
		} else {
			go.transform.localPosition = new Vector3(currentOffset, 0f, 0f); // set position of item
		}
	}
	public void resetPosition(int sizeOfAllItems)
	{
		float currentOffset = 0f;
		for(int i = 0; i < sizeOfPool; i++){
			GameObject go = listScrollItems[i];
			// Only tiles whose item is within the list show.
			if(i * columns + column < sizeOfAllItems){
				setItem (go, i, currentOffset);

				if (isVertical)
					currentOffset -= sizeOfSpaceBetweenItem + sizeOfItem;
				else
					currentOffset += sizeOfSpaceBetweenItem + sizeOfItem;

				go.SetActive (true);
                go.GetComponent<QuadItem>().setFontSize();
			} else {
				go.SetActive (false);
			}
		}
	}

    #region Buy Button 
    public void setBuyFont(Font font)
    {
        foreach (GameObject tempItemInList in listScrollItems)
        {
            tempItemInList.GetComponent<QuadItem>().setFont(font);
        }
    }     

    public void resetBuyRender()
    {
        foreach (GameObject tempItemInList in listScrollItems)
        {
			tempItemInList.GetComponent<QuadItem>().resetBuy();
        }
    }
    #endregion 
}
