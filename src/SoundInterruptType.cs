/// <summary>
/// How a new sound effect treats the one playing: Interrupt stops it first.
/// </summary>
public enum SoundInterruptType {
	Interrupt,
}
