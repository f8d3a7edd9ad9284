// Stand-in for the minimap asset's marker, bl_MiniMapItem: the scripts only switch it off.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
}
