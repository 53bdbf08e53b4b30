/// <summary>
/// Extra global lives, offered by the bonus popup when the campaign has none left.
/// </summary>
public class GlobalHpBonus : BaseBonus
{
}
