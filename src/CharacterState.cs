/// <summary>
/// The rider's state on the bike.
/// </summary>
public enum CharacterState
{
    Idle
}
