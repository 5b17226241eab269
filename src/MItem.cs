/*
 * Holds the item tables for items, junks, special junks, friends, stamps and medals. It finds
 * entries in Items by comparing their Name.
 */
using UnityEngine;

public class MItem : SingletonMonoBehaviour<MItem> {
    
    public Item[] Items;
    public Item[] Junks;
    public Item[] SpecialJunks; 
    public Item[] Friend;
    public Item[] Stamp;
    public Item[] Medal;

    //道具配列から、itemのインデックスを求める
    public int Index(Item item)
    {
        for(int i = 0;i < Items.Length;i++)
        {

            // Compares names, not references, so the first item with the same name wins; -1 means
            // no match.
            if(Items[i].Name == item.Name)
            {return i;}

        }
        return -1;
    }

    public Item GetItem(string name)
    {
        for(int i = 0; i < Items.Length; i++)
        {
            if(Items[i].Name == name)
            {
                return Items[i];
            }
        }
        return null;
    }
}
