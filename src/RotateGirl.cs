using UnityEngine;

public class RotateGirl : MonoBehaviour
{
    public static bool isRotateDoll = true; // the doll turns with a drag; a drag on the scroll clears it
}
