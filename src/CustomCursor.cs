using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    public bool ccEnabled;

    private void Start()
    {
        // Set after a 2 second delay; if the object is disabled first, the Invoke still fires
        // later and sets the cursor again.
        Invoke("SetCustomCursor", 2f);
    }

    private void OnDisable()
    {
        // A null texture brings back the system cursor.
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
