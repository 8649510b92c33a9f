/// <summary>
/// Request and result of a quantity pick; count holds the chosen amount.
/// </summary>
public class CalculatorInfo
{
	public enum Operation
	{
		none,
		sell,
		use
	}

	public Operation operation;

	public int id;

	public int max;

	public int price;

	public int count;
}
