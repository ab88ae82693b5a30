/*
 * Shows plain text messages one at a time in a centred IMGUI box with an ok button, sizing the box
 * from the text. Add shows a message at once when nothing is on screen and otherwise queues it.
 * Each ok click in OnGUI pulls the oldest queued message, or hides the box when the queue is
 * empty. Lines within a message are separated by '|'.
 */
using UnityEngine;
using System.Collections;
using System;

public static class MessageBoxConst
{
    public static readonly float MessageFrameWidth = 5;
    public static readonly float MessageFrameHigh = 5;
    public static readonly float FontWidth = 7;
    public static readonly float FontHigh= 18;
    public static readonly float FontHighGap= 4;
	public static readonly float BtnWidth = 40;
	public static readonly float BtnHigh = 20;
}

public class MMessageBox : MonoBehaviour
{
    public static MMessageBox Self;
    private bool bVisible;
    private Rect BoxSize;
    private string[] NowMemo;
   
    private ArrayList Messages;
	
    /// <summary>
    /// Self is replaced by whichever instance woke last, and DontDestroyOnLoad keeps the object
    /// alive across scene loads.
    /// </summary>
    void Awake()
    {
        Self = this;
        name = this.GetType().Name;
        DontDestroyOnLoad(this);
        bVisible = false;
        Messages = new ArrayList();
    }

    public  void Add(string aMessage)
    {
		if(!bVisible)
		{
			PrecessNowMemo(aMessage);
			return;
		}
		
        Messages.Add(aMessage);
    }

    /// <summary>
    /// For example, "abc|hello" splits into 2 lines with a longest line of 5 characters. Width is
    /// 5*7*2 = 70, which is above the 40 button minimum, plus 2*5 for the frame = 80. Height is 2*5
    /// + 2*18 + 2*4 + 20 = 74. A null message throws at Split.
    /// </summary>
    void PrecessNowMemo(string aMessage)
    {
        NowMemo = aMessage.Split('|');
       
        float nWidth = 0;
        float nHigh = 0;

        for(int i = 0; i < NowMemo.Length; ++i)
        {
            if(nWidth < NowMemo[i].Length)
                nWidth = NowMemo[i].Length;
        }

        nWidth = nWidth * MessageBoxConst.FontWidth * 2;
        nWidth = nWidth > MessageBoxConst.BtnWidth ? nWidth : MessageBoxConst.BtnWidth;
        nWidth = MessageBoxConst.MessageFrameWidth * 2 + nWidth;
        nHigh = MessageBoxConst.MessageFrameHigh * 2 + NowMemo.Length * MessageBoxConst.FontHigh + NowMemo.Length * MessageBoxConst.FontHighGap + MessageBoxConst.BtnHigh;

        if (NowMemo.Length == 0)
        {
            nHigh += MessageBoxConst.FontHigh + MessageBoxConst.FontHighGap;
        }
        BoxSize = new Rect(0,0,nWidth, nHigh);
        bVisible = true;
    }

    void OnGUI()
    {
        if(!bVisible)
            return;
       
        int i;
        Rect aRect = new Rect((Screen.width - BoxSize.width)/2, (Screen.height - BoxSize.height)/2, BoxSize.width, BoxSize.height);
        GUI.Box(aRect, string.Empty);
        
        if (NowMemo.Length > 0)
        {
            for (i = 0; i < NowMemo.Length; ++i)
            {
                GUI.Label(new Rect(aRect.x + MessageBoxConst.MessageFrameWidth, aRect.y + MessageBoxConst.MessageFrameHigh + i * (MessageBoxConst.FontHigh + MessageBoxConst.FontHighGap), aRect.width, NowMemo.Length * MessageBoxConst.FontHigh), NowMemo[i]);
            }
        }

		if(GUI.Button(new Rect(aRect.xMax - MessageBoxConst.MessageFrameWidth - MessageBoxConst.BtnWidth, aRect.yMax - MessageBoxConst.MessageFrameHigh - MessageBoxConst.BtnHigh, MessageBoxConst.BtnWidth, MessageBoxConst.BtnHigh), "ok"))
        {
            // The queue is first-in first-out: index 0 is shown next and then removed.
            if(Messages.Count != 0)
            {
                PrecessNowMemo((string)(Messages[0]));
                Messages.RemoveAt(0);
            }else
            {
                bVisible = false;
            }
        }
    }
}
