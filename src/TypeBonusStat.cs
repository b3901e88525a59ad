/// <summary>
/// Bonus stat kinds valued 0, 1 and 3; none has 2.
/// </summary>
public enum TypeBonusStat
{
    Increase_Defense = 0,
    Increase_Health = 1,
    Increase_CriticalStrike = 3
}
