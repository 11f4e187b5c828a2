using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives several parallel columns as one scroll: each column is a Scroll of pooled tiles, and item
/// index k sits in column k % columns, row k / columns.
/// </summary>
public class HorizontalMultyScroll : MonoBehaviour 
{
    public List<GameObject> listScrollsGameObject = new List<GameObject>(); // List od game object in scroll
    private List<Scroll> listScrollsData = new List<Scroll>();
    public GameObject go_scrollHolder; // GameObject holder in scroll
    public GameObject prefabItem; // Prefab to instantiate in a Scroll

    public int sizePoolOfScroll = 30; // size of pool to instantiate objects in scroll
    public bool isVertical = false; // is the scroll vertical
    public float sizeOfItem; // size of one item in scroll, to calc min max offset
    public float sizeOfSpaceBetweenItem = 0.05f; // space between items in scroll, to calc min max offset
    private float minOffset; // offset for first item of the scroll
    public float maxOffset; // offset for last element in scroll
    private float endOffset = 1.0f; // space for the end when swipe fast on scroll. This vale define the end space 
    private float StartPos, EndPos, PressPos;
    public float aspectRatio; // by this variable we define the speed of the scroll
    public float force = 0f;
    public float forcePower = 15f;
    private int numberOfItem; // this value tells us how many items is in current scroll
    /// <summary>
    /// Gets or sets the number of item.
    /// Set the number item and calculate the offset if there is a change in number of items 
    /// </summary>
    /// <value>The number of item.</value>
    public int NumberOfItem
    {
        get { return numberOfItem; }

        set
        {
            // Rows are the item count divided by columns, rounded up: 50 items in 3 columns give
            // (50 + 2) / 3 = 17 rows. Zero columns would divide by zero.
            numberOfItem = value + listScrollsData.Count - 1;
            numberOfItem = numberOfItem / listScrollsData.Count;

            minOffset = 0f;

            if (isVertical == true)
            {
                // Vertical content scrolls toward negative y, so the limit is negative, minus the
                // whole row span, plus one screen height so the last row can still reach the view.
                maxOffset = (minOffset - (numberOfItem * (sizeOfItem + sizeOfSpaceBetweenItem)) - sizeOfSpaceBetweenItem / 2) + gameObject.camera.orthographicSize * 2;
            }

            else
            {
                // The 5.6 is subtracted in world units so the last column stops at the visible
                // edge rather than at the left edge.
                maxOffset = (minOffset + (numberOfItem * (sizeOfItem + sizeOfSpaceBetweenItem)) + sizeOfSpaceBetweenItem / 2) - 5.6f;
            }
        }
    }
    public int sizeOfAllItems = 50; // this value tells us how many items is in current category
    private int currentIndex = 0;
    private string clickedOn = string.Empty;
    private bool isClicked = false;
    private bool isClickedScroll = false;
    private bool isClickedUp = false;

    public delegate void ClickAction(int index);
    public static event ClickAction OnClicked;
    private Transform myTransform;
    private void Start()
    {
        // Get Object size to position next item for arrows
        sizeOfItem = isVertical ? prefabItem.collider.bounds.size.y : prefabItem.collider.bounds.size.x;

        myTransform = transform;
        // Starting row is taken from the current offset, so a holder already moved before Start
        // begins at the matching row.
        currentIndex = isVertical ? (int)-(myTransform.localPosition.y / (sizeOfItem + sizeOfSpaceBetweenItem)) : (int)(myTransform.localPosition.x / (sizeOfItem + sizeOfSpaceBetweenItem));
        // Pixels per world unit; dividing drag distance by this turns screen pixels into world
        // distance.
        aspectRatio = Screen.height / (Camera.main.orthographicSize * 2f); // calc apfectRatio
        for (int i = 0; i < listScrollsGameObject.Count; i++)
        {
            GameObject go = listScrollsGameObject[i];
            Scroll scrollData = new Scroll(prefabItem, go, isVertical, i, listScrollsGameObject.Count, sizePoolOfScroll, sizeOfSpaceBetweenItem);  // init scrollData with parameters
            listScrollsData.Add(scrollData);        // add scroll data to public list

            // Each column is pinned 0.34 world units in from the right screen edge, before the
            // per-column offsets below.
            go.transform.position = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x) - 0.34f, go.transform.position.y, go.transform.position.z);

            if (i > 0)
            {
                if (isVertical == true)
                {
                    // Vertical columns after the first share the first column's y and stand to its
                    // right, a tile width and a space apart, as all were pinned to one x above.
                    go.transform.localPosition = new Vector3(listScrollsGameObject[0].transform.localPosition.x + i * (prefabItem.collider.bounds.size.x + sizeOfSpaceBetweenItem), listScrollsGameObject[0].transform.localPosition.y, go.transform.localPosition.z);
                }
                else
                {
                    // Horizontal columns after the first share the first column's x, so they only
                    // differ in y.
                    go.transform.localPosition = new Vector3(listScrollsGameObject[0].transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z);
                }
                go.collider.enabled = true;
            }
        }

        // Must run after every Scroll is added, because the setter divides by the column count.
        NumberOfItem = sizeOfAllItems; // Set the number of item and calculate the offset
    }
    #region Buy Button 
    public void resetBuyRendererInScrolls()
    {
        foreach (Scroll scroll in listScrollsData)
        {
            scroll.resetBuyRender();
        }
    }

    public void setBuyFont(Font tempFont)
    {
        foreach (Scroll scroll in listScrollsData)
        {
            scroll.setBuyFont(tempFont);
        }
    }
    #endregion

    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isClickedUp = false;
            // PressPos remembers the press point, so the first drag frame is handled even when
            // the finger has not moved yet.
            PressPos = StartPos = EndPos = isVertical ? Input.mousePosition.y : Input.mousePosition.x;
            clickedOn = RaycastFunct(Input.mousePosition);
            if (clickedOn != string.Empty)
            {
                isClickedScroll = true;
                isClicked = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            StartPos = EndPos = 0f;
            if (isClickedScroll == true)
            {
                isClickedUp = true;
                isClickedScroll = false;
            }
            string releasedOn = RaycastFunct(Input.mousePosition);
            // A tap counts only when press and release land on the same tile name; releasing on
            // another tile or on empty space selects nothing.
            if (releasedOn != string.Empty && releasedOn == clickedOn)
            {
                // MainClass subscribes to OnClicked while it is enabled.
                OnClicked((((QuadItem)GameObject.Find(clickedOn).GetComponent("QuadItem")).Index));  // event to rule script and send item for selected clothes
                isClicked = false;
            }

        }
        else if (Input.GetMouseButton(0))
        {
            string heldOn = RaycastFunct(Input.mousePosition);
            if (heldOn != string.Empty && isClickedScroll == true)
            {
                RotateGirl.isRotateDoll = false;
            }

            EndPos = isVertical ? Input.mousePosition.y : Input.mousePosition.x;
            // Force is the per-frame drag delta in world units; with no movement it keeps its last
            // value, which supplies the throw inertia on release.
            if (StartPos != EndPos || StartPos == PressPos)
            {
                force = (StartPos - EndPos) * (-1) / aspectRatio;
                StartPos = EndPos;
            }

            if (heldOn == clickedOn && heldOn != string.Empty)
            {
                isClicked = true;
            }
            else
            {
                // Dragging off the pressed tile cancels the tap and hides every open buy button.
                isClicked = false;
                clickedOn = string.Empty;
                resetBuyRendererInScrolls();
            }
        }

        // Spring-back covers speed * deltaTime of the remaining overshoot per frame, so it slows
        // as it nears the limit, and kills inertia while it runs.
        int speed = 5;
        if (isVertical == true)
        {
            if (myTransform.localPosition.y > minOffset && isClickedScroll == false && (-1f * minOffset) + myTransform.localPosition.y > 0.001f)
            { // if current offset is out of first items
                myTransform.Translate(0f, (minOffset - myTransform.localPosition.y) * Time.deltaTime * speed, 0f);
                force = 0f;
            }
            else if (myTransform.localPosition.y < maxOffset && isClickedScroll == false)
            {     // if current offset is out of last items
                myTransform.Translate(0f, (maxOffset - myTransform.localPosition.y) * Time.deltaTime * speed, 0f);
                force = 0f;
            }
        }
        else
        {
            if (myTransform.localPosition.x < minOffset && isClickedScroll == false)
            { // if current offset is out of first items
                myTransform.Translate((minOffset - myTransform.localPosition.x) * Time.deltaTime * speed, 0, 0f);
                force = 0f;
            }
            else if (myTransform.localPosition.x > maxOffset && isClickedScroll == false)
            {     // if current offset is out of last items
                myTransform.Translate((maxOffset - myTransform.localPosition.x) * Time.deltaTime * speed, 0, 0f);
                force = 0f;
            }
        }
        // Near-zero force or a tile still held means no scroll movement and no tile recycling this
        // frame.
        if ((force > -0.00001f && force < 0.00001f) || isClicked == true)
        {
            return;
        }
        if (isClickedUp && (force > -0.00001f && force < 0.00001f))
        {
            isClickedUp = false;
        }

        if (isClickedScroll == false && isClickedUp == false)
        {
            return;
        }

        if (isVertical == true)
        {
            // Inertia is applied only if the next step stays within endOffset past either limit;
            // otherwise the move is skipped and the spring-back above pulls the holder in.
            if ((myTransform.localPosition.y - force * forcePower * Time.deltaTime) > (maxOffset - endOffset) && (myTransform.localPosition.y - force * forcePower * Time.deltaTime) < minOffset + endOffset)
            {
                myTransform.Translate(0f, -(force * forcePower * Time.deltaTime), 0f);
                // Each frame keeps 92% of the velocity, so after 10 frames about 43% is left.
                force *= 0.92f;
            }
        }
        else
        {
            if ((myTransform.localPosition.x - force * forcePower * Time.deltaTime) > (minOffset - endOffset) && (myTransform.localPosition.x - force * forcePower * Time.deltaTime) < (maxOffset + endOffset))
            {
                myTransform.Translate(-force * forcePower * Time.deltaTime, 0f, 0f);
                force *= 0.92f;
            }
        }

        // Row index the view is on; vertical content moves toward negative y, hence the sign flip.
        int tempCurIndex = isVertical ? (int)(-myTransform.localPosition.y / (sizeOfItem + sizeOfSpaceBetweenItem)) : (int)(myTransform.localPosition.x / (sizeOfItem + sizeOfSpaceBetweenItem)); // if is on first 2 items stop scrool and getout

        // In the first two rows there is nothing behind the view to recycle yet, so scrolling
        // forward there exits early.
        if (tempCurIndex == 0 || tempCurIndex == 1)
        {
            if (currentIndex <= tempCurIndex)
            {
                return;
            }
        }
        // Moves one row per frame even after a jump of several rows, so a fast fling catches up
        // over several frames.
        if (currentIndex < tempCurIndex)
        {
            currentIndex++;
            tempCurIndex = currentIndex;
            // Pool slot two rows behind the view: row 5 with a pool of 30 gives slot 3; row 1
            // gives -1, wrapped to slot 29.
            int tempGoIndex = tempCurIndex % sizePoolOfScroll - 2;
            if (tempGoIndex < 0)
            {
                tempGoIndex = sizePoolOfScroll + tempGoIndex;
            }
            Debug.Log("indexToChange: " + tempGoIndex + " dataCount: " + listScrollsData.Count);

            // Stops recycling once the pool would reach past the last row.
            if (tempCurIndex - 2 + sizePoolOfScroll < numberOfItem)
            {
                int i = 0;
                foreach (Scroll scrollData in listScrollsData)
                {
                    GameObject tempG1 = scrollData.listScrollItems[tempGoIndex];
                    Debug.Log("tempG1" + tempG1.name);
                    // The tile before it in the pool ring is the current last one; the recycled
                    // tile goes one step after it.
                    int tempGoIndexToGo = (tempGoIndex + scrollData.listScrollItems.Count - 1) % scrollData.listScrollItems.Count;
                    Debug.Log("indexToGO: " + tempGoIndexToGo);
                    GameObject tempG2 = scrollData.listScrollItems[tempGoIndexToGo];
                    if (isVertical)
                    {
                        tempG1.transform.localPosition = new Vector3(tempG1.transform.localPosition.x, tempG2.transform.localPosition.y - (sizeOfItem + sizeOfSpaceBetweenItem), tempG1.transform.localPosition.z);
                    }
                    else
                    {
                        tempG1.transform.localPosition = new Vector3(tempG2.transform.localPosition.x + (sizeOfItem + sizeOfSpaceBetweenItem), tempG1.transform.localPosition.y, tempG1.transform.localPosition.z);
                    }
                    ((QuadItem)tempG1.GetComponent("QuadItem")).Index = (tempCurIndex - 2 + scrollData.listScrollItems.Count) * listScrollsData.Count + i;

                    // Tiles past the last item are hidden rather than left showing stale data.
                    if (((QuadItem)tempG1.GetComponent("QuadItem")).Index >= sizeOfAllItems)
                        tempG1.SetActive(false);

                    i++;
                }
            }
        }
        else if (currentIndex > tempCurIndex)
        {
            currentIndex--;
            tempCurIndex = currentIndex;
            // Scrolling back takes the slot just behind the current row and moves it in front of
            // the first visible tile.
            int tempGoIndex = tempCurIndex % sizePoolOfScroll - 1;
            if (tempGoIndex < 0)
            {
                tempGoIndex = sizePoolOfScroll + tempGoIndex;
            }
            if (tempCurIndex > 0)
            {
                int i = 0;
                foreach (Scroll scrollData in listScrollsData)
                {
                    GameObject tempG1 = scrollData.listScrollItems[tempGoIndex];
                    int tempGoIndexToGo = tempCurIndex % scrollData.listScrollItems.Count;
                    GameObject tempG2 = scrollData.listScrollItems[tempGoIndexToGo];
                    if (isVertical)
                    {
                        tempG1.transform.localPosition = new Vector3(tempG1.transform.localPosition.x, tempG2.transform.localPosition.y + (sizeOfItem + sizeOfSpaceBetweenItem), tempG1.transform.localPosition.z);
                    }
                    else
                    {
                        tempG1.transform.localPosition = new Vector3(tempG2.transform.localPosition.x - (sizeOfItem + sizeOfSpaceBetweenItem), tempG1.transform.localPosition.y, tempG1.transform.localPosition.z);
                    }
                    ((QuadItem)tempG1.GetComponent("QuadItem")).Index = (tempCurIndex - 1) * listScrollsData.Count + i;
                    Debug.Log("Temp index: pants" + ((QuadItem)tempG1.GetComponent("QuadItem")).Index);
                    i++;

                    tempG1.SetActive(true);
                }
            }
        }
    }
    string RaycastFunct(Vector3 v)
    {
        // Layer 8 is the layer Scroll sets on every pooled tile, so only tiles are hit.
        int layerMask = 1 << 8;
        // Looked up by name on every call; a scene without a "scroll_Camera" object throws here.
        Ray ray = GameObject.Find("scroll_Camera").camera.ScreenPointToRay(v + Vector3.forward * 10);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500f, layerMask))
        {
            return hit.transform.name;
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Rewinds to the top for a new list; the frame waits between columns spread the tile refresh
    /// over several frames.
    /// </summary>
    IEnumerator setScroll(int sizeOfList)
    {

        currentIndex = 0;
        sizeOfAllItems = sizeOfList;
        myTransform.localPosition = Vector3.zero;
        NumberOfItem = sizeOfList;
        yield return null;
        for (int i = 0; i < listScrollsGameObject.Count; i++)
        {
            Scroll scrollData = listScrollsData[i];
            scrollData.resetPosition(sizeOfList);
            yield return null;
            yield return null;
        }
    }
    void reset()
    {
    }
}
