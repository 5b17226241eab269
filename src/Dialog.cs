using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's and the tool box's dialog: an OK panel, and a Yes/No panel whose Yes is the scene's
/// own action. OK and No are the scene's PanelOFF.
/// </summary>
public class Dialog : MonoBehaviour {

    public GameObject OKPanelOb;
    public Text OKText;
    public GameObject YesNoPanelOb;
    public Text YesNoText;

    /// <summary>
    /// bDone marks the message that ends a purchase.
    /// </summary>
    public void OKPanel (string text, bool bDone) {
        OKText.text = text;
        OKPanelOb.SetActive(true);
        YesNoPanelOb.SetActive(false);
    }

    public void YesNoPanel (string text) {
        YesNoText.text = text;
        YesNoPanelOb.SetActive(true);
        OKPanelOb.SetActive(false);
    }

    public void PanelOFF () {
        OKPanelOb.SetActive(false);
        YesNoPanelOb.SetActive(false);
    }
}
