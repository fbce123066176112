/// <summary>
/// Two static flags, which Build resets to false at each start.
/// </summary>
public class Juggling {

	public static bool PlayerDie = false;
	public static bool PlayerDie1 = false;
}
