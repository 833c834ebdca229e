/*
 * Shows a splash image scaled to keep its aspect ratio. It starts an additive load of the named
 * level on the first frame, and other code can hide it through the static reference set in Awake.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public string loadLevelName;

	bool isLoading;
	public static SplashScreen me;


	void Awake()
	{
		me = this;
	}

	void Start()
	{
		GUITexture sp = gameObject.GetComponent<GUITexture>();

		float sw = sp.texture.width;
		float sh = sp.texture.height;
		// Example: a 1024x512 texture on a 1920x1080 screen gives ssr 2 and csr about 1.78, so the
		// x scale becomes about 1.125.
		float ssr = sw / sh;
		float csr = (float) Screen.width / Screen.height;
		Vector3 s = Vector3.one;
		if (Screen.width >= Screen.height)
		{

			s.x *= ssr / csr;
		}
		else
		{

			s.y *= csr / ssr;
		}
		transform.localScale = s;
	}


	void Update()
	{
		if (!isLoading)
		{
			Application.LoadLevelAdditive(me.loadLevelName);
			isLoading = true;
		}
	}

	public static void Hide()
	{
		if (me != null)
		{
			me.gameObject.SetActive(false);
		}
	}
}
