/// <summary>
/// The choices made in the menus. A plain static instance, so it lasts across scene loads.
/// </summary>
public class MenuChoices {

	private static MenuChoices instance;

	private bool playInArChoosen;
	private bool playInArSmallScaleChoosen;
	private bool playInArLargeScaleChoosen;

	public static MenuChoices getInstance() {
		if (instance == null) {
			instance = new MenuChoices();
		}
		return instance;
	}

	public void clearChoices() {
		playInArChoosen = false;
		playInArSmallScaleChoosen = false;
		playInArLargeScaleChoosen = false;
	}

	public void setPlayInArChoosen() {
		playInArChoosen = true;
	}

	// Playing without AR drops the AR scale choices too.
	public void setplayInNonArChoosen() {
		clearChoices();
	}

	public void setplayInArSmallScaleChoosen() {
		playInArSmallScaleChoosen = true;
		playInArLargeScaleChoosen = false;
	}

	public void setplayInArLargeScaleChoosen() {
		playInArLargeScaleChoosen = true;
		playInArSmallScaleChoosen = false;
	}

	public bool getPlayInArChoosen() {
		return playInArChoosen;
	}

	public bool getPlayInArSmallScaleChoosen() {
		return playInArSmallScaleChoosen;
	}

	public bool getPlayInArLargeScaleChoosen() {
		return playInArLargeScaleChoosen;
	}
}
