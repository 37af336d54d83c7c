// Replacement for the "Glow" camera image effect of Unity Pro's Standard Assets: nothing is drawn
// here, so it is only a component on the camera that the scripts turn on and off.
using UnityEngine;

public class GlowEffect : MonoBehaviour { }
