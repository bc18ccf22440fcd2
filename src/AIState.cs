/// <summary>
/// Agent states; foundrandomItem shares pickUp's value, so they compare equal.
/// </summary>
public enum AIState
{
    pickUp,
    foundrandomItem = pickUp,
    moveToGoal,
    give
}
