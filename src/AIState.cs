public enum AIState
{
    pickUp,
    moveToGoal,
    give
}
