/*
 * Shows or hides every object in gos to match the Toggle on this object, applying the starting
 * state in Start and then following each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleShow : MonoBehaviour {
    public GameObject[] gos;

    void Start() {
        Toggle toggle = GetComponent<Toggle>();
        OnValueChanged(toggle.isOn);
        toggle.onValueChanged.AddListener(OnValueChanged);
    }

    public void OnValueChanged(bool show) {
        if (gos != null) {
            foreach (GameObject go in gos) {
                go.SetActive(show);
            }
        }
    }

}
