/// <summary>
/// Animation variants, with explicit values zero for default and one for death camera.
/// </summary>
public enum AnimationType
{
	DefaultAnimation = 0,
	DeathCameraAnimation = 1
}
