using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the RawImage's texture while enabled.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class ImageUVScroll : MonoBehaviour {

    public float SpeedX = 0.1f;

    void Update () {
        RawImage image = GetComponent<RawImage>();
        Rect uv = image.uvRect;
        uv.x += SpeedX * Time.deltaTime;
        image.uvRect = uv;
    }
}
