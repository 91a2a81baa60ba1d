/*
 * Turns message keys into the English texts that are shown to the player. The table is built once,
 * when the class is first used, and it is only read after that. Callers such as the throw-area
 * states pass keys like left.throw.area.
 */
using System.Collections.Generic;

/// <summary>
/// English texts by key. An unknown key is returned as it is.
/// </summary>
public class I18n {

	/// <summary>
	/// The collection initializer calls Add for each entry, so a duplicate key makes the class's
	/// static initialization throw.
	/// </summary>
	private static Dictionary<string, string> messages = new Dictionary<string, string>() {
		{ "title.press.button", "Press any button to start." },
		{ "left.throw.area", "You left the throw area. Go back to throw." },
		{ "entered.throw.area", "You are back in the throw area." },
		{ "dont.shoot.own.kubbs", "Don't shoot your own kubbs." },
		{ "shoot.field.kubbs.first", "Shoot the field kubbs first." },
		{ "shoot.base.kubbs.first", "Shoot the base kubbs first." },
		{ "shoot.field.kubbs.and.base.kubbs.first", "Shoot the field kubbs and the base kubbs first." },
		{ "place.kubbs.second.change", "Kubbs missed the field. You get a second chance." },
		{ "place.kubbs.opponent.places", "Kubbs missed the field again. Your opponent places them." },
		{ "enter.username", "New high score! Enter your name:" },
		{ "scoreboard.title", "High scores" },
		{ "how.to.shoot.hint.webplayer", "Aim with the mouse. Hold the mouse button to swing and release it to throw." },
		{ "how.to.shoot.hint.android.nonar", "Touch and hold to swing, let go to throw." },
		{ "how.to.shoot.hint.android.ar", "Aim with your phone. Touch and hold to swing, let go to throw." },
		{ "how.to.walk.hint.webplayer", "Walk with the arrow keys or W, A, S, D." },
		{ "ar.looking.for.surfaces", "Looking for surfaces. Move your phone slowly around." },
		{ "ar.choose.surfaces", "Touch a surface to place the playing field." },
		{ "ar.lost.tracking", "Tracking lost. Move your phone slowly." },
		{ "ar.regained.tracking", "Tracking is back." }
	};

	/// <summary>
	/// A null key makes TryGetValue throw an ArgumentNullException instead of being returned.
	/// </summary>
	public static string getMessage(string key) {
		string message;
		if (messages.TryGetValue(key, out message)) {
			return message;
		}
		// For example, getMessage("no.such.key") returns "no.such.key", so a missing entry shows
		// its key on screen.
		return key;
	}
}
