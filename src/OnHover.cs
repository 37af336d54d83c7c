/*
 * Forwards mouse enter and exit on this object's collider to target as a named message, optionally
 * passing "Enter" or "Exit".
 */
using UnityEngine;

public class OnHover : MonoBehaviour {
    public GameObject target;
    public string functionName;
    public bool passEvent;

    void Start() {
    }

    void OnMouseEnter() {
        if (passEvent) {
            target.SendMessage(functionName, "Enter");
        } else {
            // Without passEvent both events send the same message with no argument, so the
            // receiver cannot tell enter from exit.
            target.SendMessage(functionName);
        }
    }

    void OnMouseExit() {
        if (passEvent) {
            target.SendMessage(functionName, "Exit");
        } else {
            target.SendMessage(functionName);
        }
    }
}
