using UnityEngine;

public class MainRoomFriend : MonoBehaviour
{
    public RoomFriend friend;
    public Global.FRIEND type;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown fires once per press, not every frame while held.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Throws unless friend is assigned in the Inspector.
            friend.Appear((int)type);
        }
    }
}
