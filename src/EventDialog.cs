/*
 * Composes the event messages MEvent shows and opens the dialog by setting its AnimController to
 * the matching Global.EVENT_DIALOG state, which restarts that animation's countdown. Open is the
 * single place that writes the text and the state, so each ON method only builds its string. No
 * AnimController is added by the scene builder; Open relies on RequireComponent to supply it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MEvent's dialog. Each ON method writes its message and opens the dialog with its state; the OK
/// button is MEvent.DialogOFF and the share button MEvent.Share.
/// </summary>
[RequireComponent(typeof(AnimController))]
public class EventDialog : MonoBehaviour {

    public Text Message;

    private void Open (string text, Global.EVENT_DIALOG state) {
        Message.text = text;
        GetComponent<AnimController>().SetInt((int)state);
    }

    public void WalkingRewardON (Item[] junks, Item[] specialItems) {
        // Every junk item and then every special item gets its own line, so two junks and no
        // specials make three lines, and empty arrays leave only the header.
        string text = "おさんぽから帰ってきました！\n";
        foreach(Item junk in junks){
            text += junk.Name + "を拾ってきました。\n";
        }
        foreach(Item special in specialItems){
            text += "なんと" + special.Name + "を見つけました！\n";
        }
        Open(text, Global.EVENT_DIALOG.WALKING_REWARD);
    }

    public void MedalON (Item medal) {
        Open(medal.Name + "メダルを手に入れました！", Global.EVENT_DIALOG.MEDAL);
    }

    public void AllCompON () {
        Open("すべてのメダルを集めました！\n壁紙をプレゼント！", Global.EVENT_DIALOG.ALL_COMP);
    }

    public void StampON (Item stamp) {
        Open(stamp.Name + "スタンプを手に入れました！", Global.EVENT_DIALOG.STAMP);
    }

    public void LevelON (int level) {
        Open("レベル" + level.ToString() + "になりました！", Global.EVENT_DIALOG.LEVEL);
    }

    public void FriendON (string name) {
        Open(name + "とともだちになりました！", Global.EVENT_DIALOG.FRIEND);
    }

    public void SaveON () {
        Open("壁紙を保存しました", Global.EVENT_DIALOG.SAVE);
    }
}
