/// <summary>
/// Empty class with only a no-argument constructor.
/// </summary>
public class TurnedBasedMatchManager {

	public TurnedBasedMatchManager () {
	
	}
	
}
