/// <summary>
/// Holds the scene names as static string fields, so callers share one spelling of each.
/// </summary>
public class Scenes {

	public static string KubbField = "KubbField";
	public static string KubbLoading = "KubbLoading";
	public static string KubbMenuAndroid = "KubbMenuAndroid";
	public static string KubbAbout = "KubbAbout";
	public static string KubbArMenu = "KubbArMenu";
	public static string KubbArNotWorking = "KubbArNotWorking";
}
