/// <summary>
/// eNormal and eStory are the campaign under the names some views read.
/// </summary>
public enum GameMode
{
	eCampaign,
	eRandom,
	eSurvival,
	eNormal = eCampaign,
	eStory = eCampaign
}

public enum SkinType
{
	eStandart,
	eBint,
	eEng,
	eSwag,
	eTalib
}

public enum LevelState
{
	eClosed,
	eOpen,
	ePassed
}

public enum TutorialType
{
	eAirplane,
	eExtraHP1,
	eExtraHP2
}
