/// <summary>
/// Adds a settable flag to GameRecord. The copying constructor copies only the base properties, so
/// the flag starts false there.
/// </summary>
public class FlaggedGameRecord : GameRecord 
{
	private bool isFlagged;

	public bool IsFlagged
	{
		get { return isFlagged; }
		set { isFlagged = value; }
	}
	
	public FlaggedGameRecord()
	{

	}
	
	public FlaggedGameRecord (bool flagged) 
	{
		IsFlagged = flagged;
	}
	
	public FlaggedGameRecord (GameRecord other) : base(other)
	{	
	}
	
}
