// Replaces bl_MiniMapItem of the minimap package: the item puts its icon on the minimap at Start,
// and DestroyItem removes it.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject Icon;

    void Start()
    {
        Icon = new GameObject(gameObject.name + " icon");
    }

    public void DestroyItem(bool immediate)
    {
        Destroy(Icon);
        Icon = null;
    }
}
