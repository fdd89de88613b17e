/// <summary>
/// Keeps an int value XORed with a random mask, so it never sits plainly in memory. Values of
/// other types are kept as given.
/// </summary>
public class CryptedData<T>
{
	private static readonly System.Random random = new System.Random();
	private static readonly bool isInt = typeof(T) == typeof(int);

	private int mask;
	private int maskedValue;
	private T plainValue;

	public CryptedData(T initialValue)
	{
		value = initialValue;
	}

	public T value
	{
		get
		{
			return isInt ? (T)(object)(maskedValue ^ mask) : plainValue;
		}
		set
		{
			if (isInt)
			{
				// A new mask on every write, so the stored bits change even for the same value.
				mask = random.Next(int.MinValue, int.MaxValue);
				maskedValue = (int)(object)value ^ mask;
			}
			else
			{
				plainValue = value;
			}
		}
	}
}
