using UnityEngine;
using UnityEngine.UI;

public class ItemMedal : MonoBehaviour
{
    Image image;

    /// <summary>
    /// Index 0 is the not-earned picture, index 1 the earned one.
    /// </summary>
    public Sprite[] sprites = new Sprite[2];

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs Start to have run first, since image is assigned there.
    /// </summary>
    public void SetEnable(bool active)
    {
        if (active)
        {
            image.sprite = sprites[1];
        }
        else
        {
            image.sprite = sprites[0];
        }
    }
}
