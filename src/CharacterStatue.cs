/// <summary>
/// Three character states: IDLE, SELECT and TouchFoot.
/// </summary>
public enum CharacterStatue {
	IDLE,
	SELECT,
	TouchFoot,
}
