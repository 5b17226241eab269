using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friend who greets the player in the shop.
/// </summary>
public class ShopFriend : MonoBehaviour {

    public Text Message;
    public MainShop main;
    public float WelcomeTime = 2f;

    /// <summary>
    /// Shows the friend's greeting for WelcomeTime seconds, then lets the shop go on.
    /// </summary>
    public IEnumerator coWelcome (int friend) {
        Item _Friend = SingletonMonoBehaviour<MItem>.Instance.Friend[friend];
        Message.text = _Friend.Name + "「" + _Friend.Info + "」";
        for(float timer = 0f; timer < WelcomeTime; timer += Time.deltaTime){
            yield return null;
        }
        Message.text = string.Empty;
        main.WelcomeDone();
    }
}
