/// <summary>
/// Per-level record: its number, state and LevelFailedSecondTime.
/// </summary>
public class Level
{
	public int levelNumber;
	public LevelState state;
	public bool LevelFailedSecondTime;
}
