using UnityEngine;

/// <summary>
/// The game scene's hub: builds the level of PlayerInfo.currentLevel and holds its parts.
/// </summary>
public class GameFacade : MonoBehaviour
{
	public static GameFacade instance;

	public Player player;
	public PlayerController playerController;
	public GameModel model = new GameModel();
	public Field field;
	public new GameObject camera;
	public GameObject cameraUI;

	[SerializeField] private PlaneController plane;
	[SerializeField] private GameObject winView;
	[SerializeField] private GameObject gameOverView;

	private LevelInfo levelInfo;

	private void Awake()
	{
		instance = this;
		levelInfo = LevelsInfo.instance.levels[PlayerInfo.instance.currentLevel];
		field = CellsBuilder.instance.build(levelInfo);
		player = playerController.GetComponent<Player>();
		playerController.moveTo(field.cells[0, field.width / 2]);
	}

	/// <summary>
	/// The zones go to the plane once every object of the scene is awake.
	/// </summary>
	private void Start()
	{
		foreach (LevelOptionInfo option in levelInfo.options)
		{
			if (option is AirplaneOptionInfo)
			{
				plane.addPlane((AirplaneOptionInfo)option);
				field.isPlane = true;
			}
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		model.pause(isPaused);
	}

	public Transform getCellTransform(int row, int column)
	{
		return field.cells[row, column].transform;
	}

	public void showWin()
	{
		winView.SetActive(true);
	}

	public void showGameOver()
	{
		gameOverView.SetActive(true);
	}
}
