/*
 * Declares a Unity component whose startup and per-frame hooks do nothing.
 */
using UnityEngine;

public class MainAnimTest : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
    }
}
