/*
 * Attaches an Item asset to a scene object so other code can read it.
 */
using UnityEngine;

public class ItemHolder : MonoBehaviour
{
    public Item item;
}
