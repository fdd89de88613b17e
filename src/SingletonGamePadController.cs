using System;

/// <summary>
/// Game-pad detection. No game pad can be attached here, so connected stays false and
/// SingletonGamePadControllerChanged is never raised.
/// </summary>
public class SingletonGamePadController : Singleton<SingletonGamePadController>
{
	public bool connected;
	public event Action<bool> SingletonGamePadControllerChanged;
}
