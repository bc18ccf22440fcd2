/*
 * Asset type describing a collectable's point value, display name and rarity, with a method that
 * logs all three.
 */
using Mirror;
using UnityEngine;

[CreateAssetMenu(fileName ="New Item", menuName ="Items")]
public class Item : ScriptableObject
{
    public int value;
    public string name;

    public float rarity;

    public void Print()
    {
        Debug.LogFormat("Name: {0}\n Value: {1}\n Rarity: {2}",name, value, rarity );
    }
}
