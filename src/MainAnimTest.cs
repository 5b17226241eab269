using UnityEngine;

public class MainAnimTest : MonoBehaviour
{
    /// <summary>
    /// Unity creates this component itself, so never construct it with new.
    /// </summary>
    public MainAnimTest()
    {
    }

    void Start ()
    {
    }

    void Update ()
    {
    }
}
