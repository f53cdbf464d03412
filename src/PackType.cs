/// <summary>
/// Two pack kinds, Precent as 0 and Luxury as 1.
/// </summary>
public enum PackType {
	Precent,
	Luxury,
}
