/*
 * Colours a UILabel by mouse state. Exit keeps the Selected colour while the button is held, and
 * release always restores Normal, even while the pointer is still over the label.
 */
using UnityEngine;

public class TextLinks : MonoBehaviour {
    public UILabel textLabel;
    public Color Normal;
    public Color Hover;
    public Color Selected;
    private bool isSelected;

    void Start() {
        if (textLabel == null) {
            textLabel = gameObject.GetComponent<UILabel>();
        }
        textLabel.color = Normal;
    }

    void OnMouseEnter() {
        textLabel.color = Hover;
    }

    void OnMouseExit() {
        if (!isSelected) {
            textLabel.color = Normal;
        }
    }
    void OnMouseDown() {
        isSelected = true;
        textLabel.color = Selected;
    }

    void OnMouseUp() {
        isSelected = false;
        textLabel.color = Normal;
    }
}
