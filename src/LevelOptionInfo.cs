using System.Collections;

/// <summary>
/// One entry of a level's "params" list; the "name" key gives its kind.
/// </summary>
public class LevelOptionInfo
{
	public enum Type
	{
		eUnknown,
		eBonus,
		eCloudOfGas,
		eAirplane
	}

	public string name;

	public static Type getType(string name)
	{
		switch (name)
		{
			case "bonus":
				return Type.eBonus;
			case "cloudOfGas":
				return Type.eCloudOfGas;
			case "airplane":
				return Type.eAirplane;
		}
		return Type.eUnknown;
	}

	public virtual void parse(Hashtable optionHashtable)
	{
		name = (string)optionHashtable["name"];
	}
}

public class BonusOptionInfo : LevelOptionInfo
{
}

public class CloudOfGasOptionInfo : LevelOptionInfo
{
}

/// <summary>
/// A plane zone: rows begin..end (one-based), the first show and the later waits in seconds.
/// </summary>
public class AirplaneOptionInfo : LevelOptionInfo
{
	public int begin;
	public int end;
	public int firstShowBegin;
	public int firstShowEnd;
	public int waitTimeBegin;
	public int waitTimeEnd;

	public override void parse(Hashtable optionHashtable)
	{
		base.parse(optionHashtable);
		begin = (int)optionHashtable["begin"];
		end = (int)optionHashtable["end"];
		firstShowBegin = (int)optionHashtable["firstShowBegin"];
		firstShowEnd = (int)optionHashtable["firstShowEnd"];
		waitTimeBegin = (int)optionHashtable["waitTimeBegin"];
		waitTimeEnd = (int)optionHashtable["waitTimeEnd"];
	}
}
