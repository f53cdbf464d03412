/// <summary>
/// Holds the folder prefix used in character prefab paths.
/// </summary>
public class Config {
	public const string CharacterResourceURL = "Character/";
}
