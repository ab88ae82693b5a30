/*
 * Makes a TextMesh editable by touch. Awake hides the UILabel and shows the TextMesh. When a first
 * touch begins, Update raycasts from the 2D camera and, on a hit, opens the keyboard with the
 * current text. Once the keyboard reports done, Update copies the typed text back.
 */
using UnityEngine;

public class TTextMeshTouch : MonoBehaviour
{
	#region Private
	private RaycastHit mHit;
	private Camera mCamera;
	private TouchScreenKeyboard mKeyboard;
	private TextMesh m3DText;
	#endregion

	// Components are made without arguments; the fields keep their defaults.
	public TTextMeshTouch()
	{
	}

	public TTextMeshTouch(Camera iCamera)
	{
		mCamera = iCamera;
	}

	void Awake()
	{
		if (gameObject.GetComponentInChildren<UILabel>())
			gameObject.GetComponentInChildren<UILabel>().gameObject.SetActive(false);

		if (gameObject.GetComponentInChildren<TextMesh>())
			gameObject.GetComponentInChildren<TextMesh>().gameObject.SetActive(true);
	}

	void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
				TouchTextMesh();
		}

		if (mKeyboard != null && mKeyboard.done && m3DText != null)
		{
			m3DText.text = mKeyboard.text;
			mKeyboard = null;
		}
	}

	public void TouchTextMesh()
	{
		Camera tCam = MGameSys.Self.mCamera2D;
		Ray tRay = tCam.ScreenPointToRay(Input.mousePosition);

		// A hit counts when the collider's object has the same name as this object, even if it is
		// a different object.
		if (Physics.Raycast(tRay, out mHit, 10000f) && mHit.collider.gameObject.name == gameObject.name)
		{
			m3DText = gameObject.GetComponentInChildren<TextMesh>();
			TouchScreenKeyboard.hideInput = true;
			mKeyboard = TouchScreenKeyboard.Open(m3DText.text, TouchScreenKeyboardType.Default);
		}
	}
}
