using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of item cards.
/// </summary>
public class SlidePanel : MonoBehaviour {

    public List<GameObject> Cards = new List<GameObject>();
    public float CardWidth = 300f;

    public List<GameObject> GetAllItems () {
        return Cards;
    }

    /// <summary>
    /// Lays the active cards out one after another.
    /// </summary>
    public void Reload () {
        int num = 0;
        foreach(GameObject card in Cards){
            if(card.activeSelf){
                card.transform.position = new Vector3(num * CardWidth, 0f, 0f);
                num++;
            }
        }
    }
}
