// Stand-in for the minimap asset (not served here): the marker's flag and the followed transform.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
