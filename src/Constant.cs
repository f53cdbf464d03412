public class Constant {
	// Price types of a skill: DIAMOND_BUY is paid in coins, GEM_BUY in crystals.
	public const int DIAMOND_BUY = 0;
	public const int GEM_BUY = 1;
}
