/// <summary>
/// The lane move a traffic vehicle makes once it has covered GameControl.distanceToCover.
/// </summary>
public enum CarDirection
{
    Normal,
    Right,
    Left,
    Static
}
