/*
 * Makes a label act as a help link. It changes colour on hover and press, and on a click that
 * starts and ends over it, it sends its own text to the help browser as the clicked topic.
 */
using UnityEngine;

public class HelpTextLink : MonoBehaviour {
    public UILabel Label;
    public UIPanel MainNavPanel;
    public bool isHovering;
    public bool isPressed;
    public Color HoverColor;
    public Color PressedColor;
    public Color NormalColor = new Color(1, 1, 1);
	
    void OnMouseEnter()
    {
        Label.color = HoverColor;
        isHovering = true;
    }

    /// <summary>
    /// Clearing isPressed here means a press dragged off the link is not treated as a click on
    /// release.
    /// </summary>
    void OnMouseExit()
    {
        Label.color = NormalColor;
        isHovering = false;
        isPressed = false;
    }

    void OnMouseDown()
    {
		Label.color = PressedColor;
        isPressed = true;
    }

	void OnMouseUp()
	{
        Label.color = NormalColor;
        isHovering = false;
        if(!isPressed)
            return;
        isPressed = false;
        HelpNavagationDisplay nav = (HelpNavagationDisplay)MainNavPanel.GetComponent("HelpNavagationDisplay");
        nav.TopicClicked(Label.text);
	}
}
