/*
 * Shows the game news page in an in-app web view. Start sets the singleton and creates the
 * UniWebView component, which loads the configured news URL inside margins computed from the
 * proportion fields. OpenWebView shows or hides the view and creates it first when none exists.
 * ShoutDownWebView hides the view, detaches its handlers and destroys the component; the same
 * happens when the page asks to close.
 */
using UnityEngine;

public class MWebViewConsole : MonoBehaviour
{
    public static MWebViewConsole Self = null;

    private UniWebView mWebView = null;    
    /// <summary>
    /// Each margin is the screen height divided by its proportion, so a larger value gives a
    /// thinner margin.
    /// </summary>
    public float TopProportion = 7;
    public float LeftProportion = 7;
    public float BottomProportion = 7;
    public float RightProportion = 7;
   
        
    // 遊戲新聞網頁的URL
    private string mGameNewsUrl = CSystem.Setting("GameNewsUrl");




    // Use this for initialization	
    void Start()
    {		
        StartInit();        
	}

    private void StartInit()
    {
        Self = this;

        // Renames the object to UniWebView unless it is already named after this class.
        if (!GetType().Name.Equals(name))
        {
            name = "UniWebView";
        }

        //將初始網頁開啟
        if( CheckWebViewIsNull() )
        {
            WebViewInit();
        }      
    }

    public void WebViewInit(bool iLoadShow = false)
    {
        // Every init resets the proportions to 20, 30, 8 and 30, overriding any values set in the
        // inspector.
        CheckScreenScale();
        mWebView = GetComponent<UniWebView>();
        // Handlers are attached only when the component is newly added; a component already on the
        // object gets none from this class.
        if (mWebView == null) 
        {
            mWebView = gameObject.AddComponent<UniWebView>();
            mWebView.OnReceivedMessage += OnReceivedMessage;                  
            mWebView.OnLoadComplete += OnLoadComplete;
            mWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            mWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        }

        switch (mGameNewsUrl)
        {            
            default:
                // Only a URL longer than seven characters is loaded. ChangeUrl loads it and stores
                // it.
                if( mGameNewsUrl.Length > 7 )
                {
                    Self.ChangeUrl(mGameNewsUrl,iLoadShow);
                }                
                break;
            case null:
                 LoadUrl(mGameNewsUrl,iLoadShow);
                break;
        }       
    }

    public void ChangeUrl(string iUrl , bool iLoadShow = false )
    {
        if( CheckWebViewIsNull() )
        {
            return;
        }
        // Loads first, then stores the URL; with no web view, nothing changes.
        LoadUrl(iUrl ,iLoadShow);

        mGameNewsUrl = iUrl;   
    }

    #region webview size
    private void CheckScreenScale()
    {       
        SetProportion(20f, 30f, 8f, 30f);
        Debug.Log("Scren Width = " + Screen.width + ". Height = " + Screen.height);
    }


    /// <summary>
    /// Int overload; the values are stored as floats with the same effect as the float overload.
    /// </summary>
    public void SetProportion(int topPro, int leftPro, int bottomPro, int rightPro)
    {
        TopProportion = topPro;
        LeftProportion = leftPro;
        BottomProportion = bottomPro;
        RightProportion = rightPro;
    }

    public void SetProportion(float topPro, float leftPro, float bottomPro, float rightPro)
    {
        TopProportion = topPro;
        LeftProportion = leftPro;
        BottomProportion = bottomPro;
        RightProportion = rightPro;
    }


    public void LoadUrl(string url , bool open = true)
    {
        if(CheckWebViewIsNull())
        {
            return;
        }
      
        int buttomSpace;
        int upSpace;
        int rightSpace;
        int leftSpace;
        // All four margins use the screen height and are truncated to int. For example, a height
        // of 720 with proportions 20, 30, 8 and 30 gives top 36, left 24, bottom 90 and right 24.
        buttomSpace = (int)(UniWebViewHelper.screenHeight / BottomProportion);
        upSpace = (int)(UniWebViewHelper.screenHeight / TopProportion);
        rightSpace = (int)(UniWebViewHelper.screenHeight / RightProportion);
        leftSpace = (int)(UniWebViewHelper.screenHeight / LeftProportion);

        mWebView.insets = new UniWebViewEdgeInsets(upSpace,leftSpace, buttomSpace, rightSpace);

        mWebView.url = url;
        mWebView.Load();
        // When open is true, the page is shown as soon as it finishes loading; WebViewInit passes
        // false unless told otherwise.
        mWebView.autoShowWhenLoadComplete = open;
    }
    #endregion




    public void OpenWebView(bool iShow)
    {
        // With no view yet, one is created and loaded, and iShow becomes its auto-show flag
        // instead of showing it directly.
        if ( CheckWebViewIsNull() )
       {
            WebViewInit(iShow);
            return;
        }
        if (iShow)
            mWebView.Show();
        else
            mWebView.Hide();
    }

    //check webview is null for new
    private bool CheckWebViewIsNull()
    {
        if (mWebView == null)
            return true;
        return false;
    }

    public void ShoutDownWebView()
    {
        if (CheckWebViewIsNull())
        {
            return;
        }

        // Hides the view, detaches the handlers, then destroys it. Clearing mWebView lets the next
        // OpenWebView create a new view.
        mWebView.Hide();

        mWebView.OnReceivedMessage -= OnReceivedMessage;
        mWebView.OnLoadComplete -= OnLoadComplete;
        mWebView.OnWebViewShouldClose -= OnWebViewShouldClose;
        mWebView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;

        Destroy(mWebView);
        mWebView = null;
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {

        }
        else { }
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Only this console's own view is torn down, and only then does the handler return true.
        if (webView == mWebView)
        {            
            ShoutDownWebView();

            AskQuitGame();
            return true;

        }
        return false;
    }




    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
    }
    
    private void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
    }

    private void AskQuitGame()
    {
    }
    
    private void CloseGame()
    {
        Application.Quit();
    }

}
