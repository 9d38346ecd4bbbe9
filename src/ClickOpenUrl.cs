/*
 * Opens url_android or url_ios in the browser when this UI element is clicked, chosen by the
 * running platform; on any other platform a click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickOpenUrl :MonoBehaviour, IPointerClickHandler {
    public string url_android;
    public string url_ios;

    public void OnPointerClick (PointerEventData eventData) {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(url_android);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(url_ios);
                break;
        }
    }
}
