// Stand-ins for outside packages the scenes use: the vehicle camera (RCC_Camera, found by tag),
// the boat controller (Boat, only switched on and off) and the minimap marker (bl_MiniMapItem).
using UnityEngine;

public class RCC_Camera : MonoBehaviour { }

public class Boat : MonoBehaviour { }

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Removes the marker from the minimap.</summary>
    public void DestroyItem(bool inmediate) { Destroy(this); }
}
