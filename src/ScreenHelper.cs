/*
 * Sizes its RectTransform to the screen aspect at a fixed height and derives a shared UI scale,
 * capped at 1, for narrower screens. It also flags a 1125×2436 resolution in isIphoneX.
 */
using UnityEngine;

public class ScreenHelper : MonoBehaviour
{
    private RectTransform rect;
    public static Vector3 size;
    public static bool isIphoneX;
    public static float floatSize;
    void Awake()
    {
        rect = GetComponent<RectTransform>();
        // Height is fixed at 12.8, and width is 12.8 times the screen's width-to-height ratio.
        rect.sizeDelta = new Vector2(Screen.width / 100f * 12.8f / (Screen.height / 100f), 12.8f);
        float scale = rect.sizeDelta.x / rect.sizeDelta.y;
        // Example: a 9:16 ratio (0.5625) gives 1. A 1125×2436 screen (about 0.462) gives 1 − 3.2 ×
        // 0.101, which is about 0.678. Wider screens would exceed 1 and are capped.
        scale = 1 - 3.2f * (0.5625f - scale);
        if (scale > 1)
            scale = 1;
        floatSize = scale;
        size = new Vector3(scale, scale, scale);

        isIphoneX = (Screen.width == 1125 && Screen.height == 2436);

    }
    void Start()
    {

    }
    void Update()
    {

    }
}
