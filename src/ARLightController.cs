using UnityEngine;
using UnityEngine.Rendering;

public class ARLightController : MonoBehaviour {

	public AnimationCurve lightCurve;
	public GameObject nonArLight;
	public GameObject arLight;
	public Color arAmbientLightColorMin;
	public Color arAmbientLightColorMax;
	public Color arLightColorMin;
	public Color arLightColorMax;

	// Use this for initialization
	void Start () {
		// The platform is decided once, in Start.
		if (PlatformUtil.getInstance().isAndroidAR()) {
			switchToArLight ();
		} else {
			switchToNonArLight ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlatformUtil.getInstance().isAndroidAR()) {
			updateAmbientLightByEstimationNew ();
		}
	}

	private void switchToArLight(){
		arLight.SetActive (true);
		nonArLight.SetActive (false);
		// Flat mode makes ambientLight, which Update sets every frame, the only ambient source.
		RenderSettings.ambientMode = AmbientMode.Flat;
	}

	private void switchToNonArLight(){
		arLight.SetActive (false);
		nonArLight.SetActive (true);
	}

	/* maps the global light estimation through the light curve and
	 * blends the ambient and light colors between their min and max values.
	 */
	private void updateAmbientLightByEstimation(){
		// The curve output is clamped to 0..1, so both Lerps stay between their min and max
		// colours.
		float lightEstimation  = Mathf.Clamp01(lightCurve.Evaluate(Shader.GetGlobalFloat("_GlobalLightEstimation")));
		RenderSettings.ambientLight = Color.Lerp (arAmbientLightColorMin, arAmbientLightColorMax, lightEstimation);
		arLight.GetComponent<Light> ().color = Color.Lerp (arLightColorMin, arLightColorMax, lightEstimation);
	}

	private void updateAmbientLightByEstimationNew(){
		// The global colour correction is applied both as flat ambient and as the AR light colour.
		Color colorCorrect = Shader.GetGlobalColor ("_GlobalColorCorrection");
		RenderSettings.ambientLight = colorCorrect * 1f;
		arLight.GetComponent<Light> ().color = colorCorrect * 1f;
	}
}
