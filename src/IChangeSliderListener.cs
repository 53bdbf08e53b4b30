/// <summary>
/// Implemented by types that take a float through ChangeSliderValue.
/// </summary>
public interface IChangeSliderListener
{
	void ChangeSliderValue(float value);
}
