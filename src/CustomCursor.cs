/*
 * Swaps the system cursor for cursorTexture two seconds after the component is enabled and
 * restores the default on disable; ccEnabled is true only while the custom texture is set.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    public bool ccEnabled;

    private void OnEnable()
    {
        // Set after a 2 second delay; a disable before then cancels it.
        Invoke("SetCustomCursor", 2f);
    }

    private void OnDisable()
    {
        CancelInvoke("SetCustomCursor");
        // A null texture returns to the platform's default cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        ccEnabled = false;
    }

    private void SetCustomCursor()
    {
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
        Debug.Log("Custom cursor has been set.");
        ccEnabled = true;
    }
}
