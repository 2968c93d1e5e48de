/// <summary>
/// Holds a reward's number and claimed flag, each exposed through a read-write property.
/// </summary>
public class ClaimableReward : IBINNode
{
	private int _number;

	private bool _isClaimed;

	public bool isClaimed
	{
		get
		{
			return _isClaimed;
		}
		set
		{
			_isClaimed = value;
		}
	}

	public int number
	{
		get
		{
			return _number;
		}
		set
		{
			_number = value;
		}
	}
}
