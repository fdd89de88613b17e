/// <summary>
/// A power-up that can follow its shot with a burst of extra balls.
/// </summary>
public interface IMultiball {
	void ExecuteTheMultiball();
}
