/*
 * Drags its game object vertically by touch or mouse, with momentum. While the button is held,
 * Update turns each frame's pointer movement into a force, and MoveScroll3 applies and decays that
 * force every frame within lowerLimit and upperLimit. Movement starts only once the press has
 * moved and the drag has passed over a collider whose name starts with "Item".
 */
using UnityEngine;

public class SkrolujPredmete:MonoBehaviour {
    private MainClass obj;
    public float upperLimit = 28f;
    public float lowerLimit = 26f;

    float startY, endY, force;
    bool moved;
    bool clicked;

    /// <summary>
    /// Movement starts only after a drag passes over an object whose name starts with "Item"; a new
    /// press starts it afresh.
    /// </summary>
    int passedOverItem = 0;
    
    void Start() {
        
    }
    
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            startY = endY = Input.mousePosition.y;
            moved = false;
            clicked = true;
            passedOverItem = 0;
        } else if (Input.GetMouseButton(0)) {
            string s = RaycastFunction(Input.mousePosition);
            if (clicked)
            {
                if (s.StartsWith("Item"))
                {
                    passedOverItem = 1;
                }
                endY = Input.mousePosition.y;
                force = (endY - startY) / 5;
                startY = endY;

                if (force != 0)
                {
                    moved = true;
                }
            }
        } else if (Input.GetMouseButtonUp(0)) {
            // Release leaves moved and force untouched, so the list keeps gliding on the last
            // force after the finger lifts.
            startY = endY = 0;
        }
        
        if (moved && passedOverItem == 1) {
            MoveScroll3(gameObject);
        }
    }
    
    void MoveScroll(GameObject name) {
        if (name.transform.position.y + (force * 0.5) < 31f) {
            if (name.transform.GetChild (name.transform.childCount - 1).position.y + (force * 0.5f) > 26.5f) {
                if (Mathf.Abs(force) < 0.06f)
                {
                    name.transform.Translate(0, force * 0.01f, 0);
                }
                else {
                    name.transform.Translate (0, force * 0.5f, 0);
                }
                force = force * 0.92f;
            } else {
                clicked        = false;
                force = -0.15f;
                name.transform.Translate(0, force * 0.5f, 0);
                force = force * 0.95f;
            }
        } else {
            clicked = false;
            force = 0.15f;
            name.transform.Translate(0, force * 0.5f, 0);
            force = force * 0.95f;
        }
    }

    void MoveScroll2(GameObject name) {
        if (name.transform.position.y > lowerLimit) {
            if (name.transform.position.y < upperLimit) {
                name.transform.position = new Vector3 (name.transform.position.x, name.transform.position.y + (force * 0.01f), name.transform.position.z);
                force = force * 0.92f;
            } else {
                name.transform.position = new Vector3 (name.transform.position.x, 30.9f, name.transform.position.z);
            }
        } else {
            name.transform.position = new Vector3 (name.transform.position.x, 27.9f, name.transform.position.z);
        }
    }

    /// <summary>
    /// Each call moves by force*0.01, so force 10 moves 0.1 units, and keeps 92 percent of the
    /// force, so the glide fades over the following frames. The test uses the next position: at y
    /// 27.95 with upperLimit 28 and force 10, 28.05 fails, the list stays put and only the force
    /// decays.
    /// </summary>
    void MoveScroll3(GameObject name)
    {
        // The list moves only while its y stays between lowerLimit and upperLimit.
        if (name.transform.position.y + force * 0.01f > lowerLimit && name.transform.position.y + force * 0.01f < upperLimit)
            name.transform.Translate(0, force * 0.01f, 0);
        force = force * 0.92f;
    }
    
    /// <summary>
    /// Casts from the main camera against every layer and returns the hit collider's name, or an
    /// empty string on a miss, which never starts with "Item".
    /// </summary>
    string RaycastFunction(Vector3 vector) {
        Ray ray = Camera.main.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit)) {

            return hit.collider.name;
        } else
            return string.Empty;
    }
}
