/// <summary>
/// Names the two kinds of speed: attack and movement.
/// </summary>
public enum SpeedName
{
    Attack,
    Movement
}
