// Stand-in for the UniRate rating plug-in: not the vendor's code; written from the game's calls.

// Counts the game's rating events; never prompts.
public class UniRate
{
	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }

	public int eventCount;

	public void LogEvent(bool canPromptForRating) { eventCount++; }
}
