/*
 * Applies the current theme's sprite and position to a UI Image as ThemeCtrl does, but keeps two
 * position tables and uses the one that matches banner visibility. The table is picked from
 * bannerState at Awake, then switched by the static BannerDidShowCallback and
 * BannerDidRemoveCallback. It always sets native size and positions through anchoredPosition3D.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeCtrlWithBanner : MonoBehaviour {
	private Image Img;
	public Vector3[] ThemePos;
	public Vector3[] ThemePosHasBanner;
	Vector3[] current;
	public bool setBtnSprite;
	private Button Btn;
	/// <summary>
	/// Kept so that OnDestroy can remove the same delegates that Awake added to the static
	/// callbacks.
	/// </summary>
	private System.Action onShow, onRemove;

	public static System.Action BannerDidRemoveCallback;
	public static System.Action BannerDidShowCallback = null;

	/// <summary>
	/// Read only in Awake; after that, the position table changes only through the banner
	/// callbacks.
	/// </summary>
	public static bool bannerState;

	void Awake ()
	{
		Img = GetComponent<Image> ();
		Btn = GetComponent<Button>();
		if(bannerState)
			current = ThemePosHasBanner;
		else
			current = ThemePos;
		Debug.Log("Awake");

		// The banner callbacks swap the active position set and re-run Check, so the layout
		// follows the banner as it comes and goes, until OnDestroy takes them off.
		BannerDidShowCallback += onShow = () =>
		{	
			current = ThemePosHasBanner;
			Check();
		};

		BannerDidRemoveCallback += onRemove = () =>
		{	
			current = ThemePos;
			Check();
		};
	}

	void OnEnable ()
	{
		Check ();
		GameManager.CheckTheme += Check;
	}

	void OnDisable ()
	{
		GameManager.CheckTheme -= Check;
	}

	void OnDestroy ()
	{
		BannerDidShowCallback -= onShow;
		BannerDidRemoveCallback -= onRemove;
	}

	void Check ()
	{
		var sprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name));
		if(sprite == null){
			sprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.jpg", GameManager.ThemeID, gameObject.name));
		}
		Img.sprite = sprite;
		if(setBtnSprite){
			SpriteState state = new SpriteState();
			state.disabledSprite = Img.sprite;
			state.highlightedSprite = Img.sprite;
			state.pressedSprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name + 1));
			Btn.spriteState = state;
		}
		Img.SetNativeSize ();
		// The same 1-based rule as ThemeCtrl applies: ThemeID 2 needs two entries in the active
		// table and uses index 1.
		if (current.Length >= GameManager.ThemeID) {
			(transform as RectTransform).anchoredPosition3D = current [GameManager.ThemeID-1];
		}
	}
}
