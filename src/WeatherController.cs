/*
 * Picks sunny or heavy-rain scenery from the player's game mode when the scene starts, turning one
 * set of lights and effects on and the other off.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour {

	
	
	[SerializeField]
  private GameObject _sunnyDirectionalLight;
	[SerializeField]
  private GameObject _heavyRain;
	[SerializeField]
  private GameObject _heavyRainDirectionalLight;

	void Start () 
	{
		if(PlayerInfo.instance.gameMode == GameMode.eStory) 
		{
			switch(PlayerInfo.instance.currentLevel) 
			{
				// These story levels are rainy; every other story level is sunny.
				case 7: case 9: case 11:case 13:case 15:case 17:case 20: case 23:case 24:case 26:case 28:case 29:case 1:case 4:_sunnyDirectionalLight.SetActive(false);
					_heavyRain.SetActive(true);
					_heavyRainDirectionalLight.SetActive(true);
				break;
				default:
					_sunnyDirectionalLight.SetActive(true);
					_heavyRain.SetActive(false);
					_heavyRainDirectionalLight.SetActive(false);
				break;
			}
		}
		else if(PlayerInfo.instance.gameMode == GameMode.eRandom)
		{
			// The integer Range excludes its upper bound, so values 1 to 100 split evenly: 1 to 50
			// gives sun and 51 to 100 gives rain.
			int weather = Random.Range(1,101);
			if(weather <= 50)
			{
					_sunnyDirectionalLight.SetActive(true);
					_heavyRain.SetActive(false);
					_heavyRainDirectionalLight.SetActive(false);
			}
			else
			{
					_sunnyDirectionalLight.SetActive(false);
					_heavyRain.SetActive(true);
					_heavyRainDirectionalLight.SetActive(true);
			}
		}
		else if(PlayerInfo.instance.gameMode == GameMode.eSurvival) 
		{
				// Survival is always sunny; any other mode leaves the objects as they are.
				_sunnyDirectionalLight.SetActive(true);
				_heavyRain.SetActive(false);
				_heavyRainDirectionalLight.SetActive(false);
		}
	}
}
