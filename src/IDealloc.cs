/// <summary>
/// Implemented by types offering dealloc; BaseBehaviour's does nothing.
/// </summary>
public interface IDealloc
{
	void dealloc();
}
