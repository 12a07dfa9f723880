/// <summary>
/// How a login prize is picked up; sent with the pick-up request.
/// </summary>
public enum PickUpLoginPrizeType
{
    Normal = 0,
}
