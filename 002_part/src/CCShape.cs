/// <summary>
/// An item pattern a hurdle turns into (SysTable.HURDLE HurdleChangeCoin/HurdleChangeCandy),
/// laid out by ShapeSpawner.
/// </summary>
public class CCShape
{
}
