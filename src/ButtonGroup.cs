using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options of which one is marked as chosen.
/// </summary>
public class ButtonGroup : MonoBehaviour {

    public Image[] Marks;

    public void Select (int num) {
        for(int i = 0; i < Marks.Length; i++){
            Marks[i].enabled = (i == num);
        }
    }
}
