using UnityEngine;

/// <summary>
/// Lays out a level's cells, rows along z, one unit apart; mines by the level's difficulty.
/// </summary>
public class CellsBuilder
{
	public static CellsBuilder instance = new CellsBuilder();

	public Field build(LevelInfo levelInfo)
	{
		Field field = new Field();
		field.width = levelInfo.width;
		field.length = levelInfo.length;
		field.cells = new Cell[field.length, field.width];

		for (int row = 0; row < field.length; row++)
		{
			for (int column = 0; column < field.width; column++)
			{
				GameObject cellObject = new GameObject("cell_" + row + "_" + column);
				cellObject.tag = "cell";
				cellObject.transform.position = new Vector3(column - (field.width - 1) * 0.5f, 0f, row);
				cellObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
				cellObject.AddComponent<MeshRenderer>();
				// The first and last rows are safe; any other cell is a mine at difficulty percent.
				bool isMine = row > 0 && row < field.length - 1 && Random.Range(0, 100) < levelInfo.difficulty;
				Cell cell = isMine ? cellObject.AddComponent<MineCell>() : cellObject.AddComponent<Cell>();
				cell.GlobalRow = row;
				cell.column = column;
				field.cells[row, column] = cell;
			}
		}
		return field;
	}

	public GameObject createTarget(Transform cellTransform)
	{
		GameObject target = new GameObject("target");
		target.transform.position = cellTransform.position + Vector3.up * 0.05f;
		return target;
	}
}
