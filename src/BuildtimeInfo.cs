using System.Globalization;
using System.IO;

public class BuildtimeInfo {

	/// <summary>
	/// The build's date and time, taken from when the game's assembly file was last written (UTC).
	/// </summary>
	public static string DateTimeString() {
		return File.GetLastWriteTimeUtc(typeof(BuildtimeInfo).Assembly.Location)
			.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
	}
}
