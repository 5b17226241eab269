using UnityEngine;

/// <summary>
/// One instance per type. The first keeps itself across scenes; a later one destroys its object in
/// Awake and sets bDestroyed, so subclasses stop there.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

    public static T instance;
    protected bool bDestroyed;

    public static T Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake () {
        if (instance == null || instance == this) {
            instance = this as T;
            DontDestroyOnLoad (gameObject);
        } else {
            bDestroyed = true;
            Destroy (gameObject);
        }
    }

    protected virtual void Start () {
    }

    protected virtual void Update () {
    }
}
