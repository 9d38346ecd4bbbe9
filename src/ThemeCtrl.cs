/*
 * Gives a UI Image the sprite and position of the current theme, applied on enable and again on
 * every GameManager.CheckTheme event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeCtrl : MonoBehaviour {
	private Image Img;
	public Vector3[] ThemePos;
	public bool needSetNativeSize = true;
	public bool setBtnSprite;
	private Button Btn;

	void Awake ()
	{
		Img = GetComponent<Image> ();
		Btn = GetComponent<Button>();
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

	void Check ()
	{
		// Looks up Theme{ThemeID}/{object name} as .png and falls back to .jpg; the pressed button
		// sprite uses the name with 1 appended.
		var sprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name));
		if(sprite == null){
			sprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.jpg", GameManager.ThemeID, gameObject.name));
		}
		Img.sprite = sprite;
		if(needSetNativeSize)
			Img.SetNativeSize ();
		if(setBtnSprite){
			SpriteState state = new SpriteState();
			state.disabledSprite = Img.sprite;
			state.highlightedSprite = Img.sprite;
			state.pressedSprite = SpriteManager.Load(string.Format ("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name + 1));
			Btn.spriteState = state;
		}
		// ThemeID is 1-based here: ThemeID 3 needs at least three entries and uses ThemePos[2].
		// With fewer entries, the position is left unchanged.
		if (ThemePos.Length >= GameManager.ThemeID) {
			transform.localPosition = ThemePos [GameManager.ThemeID-1];
		}
	}
}
