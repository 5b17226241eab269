using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A friend who visits the room: it appears at the door and walks in.
/// </summary>
public class RoomFriend : PositionControler {

    public Vector3 DoorPos;
    public Vector3 RoomPos;
    public float MoveTime = 1f;

    public void Appear (int type) {
        GetComponent<Text>().text = SingletonMonoBehaviour<MItem>.Instance.Friend[type].Name;
        transform.position = DoorPos;
        SetPosition(RoomPos, MoveTime);
    }
}
