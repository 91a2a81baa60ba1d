/// <summary>
/// Holds the tag strings as static fields, so callers share one spelling per tag. Being plain
/// static fields rather than const, they cannot serve as switch case labels or attribute arguments.
/// </summary>
public class Tags {

	public static string Kubb = "Kubb";
	public static string King = "King";
	public static string Stick = "Stick";
	public static string Floor = "Floor";
	public static string Environment = "Environment";
	public static string FieldLines = "FieldLines";
	public static string ComputerPlayer = "ComputerPlayer";
	public static string HumanNonVRPlayer = "HumanNonVRPlayer";
	public static string HumanVRPlayer = "HumanVRPlayer";
	public static string HumanAndroidPlayer = "HumanAndroidPlayer";
	public static string HumanARSmallAndroidPlayer = "HumanARSmallAndroidPlayer";
	public static string HumanARLargeAndroidPlayer = "HumanARLargeAndroidPlayer";
}
