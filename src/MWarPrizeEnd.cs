/*
 * Shows the reward dialog for a prize box and credits its rewards. Init wires the OK button, sets
 * the label texts and builds six item icons in a 3 by 2 grid. ToWarPrizeEnd runs UpDateBox, which
 * updates the box mark and box picture, writes the amounts to the labels and adds money, silver,
 * diamonds and materials to the player. It then shows this panel with the black frame behind it.
 * OkBtnEvent hides both again. mPrizeBoxData must be assigned before ToWarPrizeEnd.
 */
using UnityEngine;

public class MWarPrizeEnd : MBaseUI
{
    public TPMBoxResult mPrizeBoxData;

    private UISprite[] mMaterialAy;
    /// <summary>
    /// Counts the material labels Word_Num_1 to Word_Num_5; Word_Num_6 holds the diamond amount
    /// instead.
    /// </summary>
    private int mMaxCount = 5;    

    public void Init()
    {
        this.AddComponent<UIButtonMessage>("OkBtn");
        this.GetComponent<UIButtonMessage>("OkBtn").trigger = UIButtonMessage.Trigger.OnClick;
        this.GetComponent<UIButtonMessage>("OkBtn").target = gameObject;
        this.GetComponent<UIButtonMessage>("OkBtn").functionName = "OkBtnEvent";

        this.GetComponent<TextMesh>("OkBtn/Word").text = TUITextManager.Self.GetUIText(10037);
        this.GetComponent<TextMesh>("Word_Title").text = TUITextManager.Self.GetUIText(10265);
        this.GetComponent<TextMesh>("Word_Gold").text = TUITextManager.Self.GetUIText(10071);
        this.GetComponent<TextMesh>("Word_Silver").text = TUITextManager.Self.GetUIText(10073);

        TDynamicTextManager.Self.AddFont(this.GetComponent<TextMesh>("OkBtn/Word"));
        TDynamicTextManager.Self.AddFont(this.GetComponent<TextMesh>("Word_Title"));
        TDynamicTextManager.Self.AddFont(this.GetComponent<TextMesh>("Word_Gold"));
        TDynamicTextManager.Self.AddFont(this.GetComponent<TextMesh>("Word_Silver"));

        // Icons 0 to 4 use "ThingPic_0012" to "ThingPic_0016", and icon 5 uses "ThingPic_0001".
        mMaterialAy = new UISprite[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject aMaterialObj = new GameObject("mMaterialAy" + i);
            mMaterialAy[i] = aMaterialObj.AddComponent<UISprite>();
            gameObject.AddChild(aMaterialObj);

            // Borrows the atlas of the existing BigStar_1 sprite so the icons draw from the same
            // atlas.
            mMaterialAy[i].atlas = this.GetComponent<UISprite>("BigStar_1").atlas;
            if (i == 5)
            {
                mMaterialAy[i].spriteName = "ThingPic_0001";
            }
            else
            {
                mMaterialAy[i].spriteName = "ThingPic_00" + (i + 12);
            }
            mMaterialAy[i].depth = 2;
            mMaterialAy[i].LocalScale(new Vector3(100f, 100f, 1f));
            // Columns come from i % 3 (x -230, -50, 130) and rows from i / 3 (y 95, -30); icon 4
            // sits at (-50, -30).
            mMaterialAy[i].LocalPostion(new Vector3(-230 + 180 * (i % 3), 95 - 125 * (i / 3), 0f));
        }
    }

    public void Free()
    {
        GameObject.Destroy(gameObject);		
    }

    #region New
    public void ToWarPrizeEnd()
    {
        UpDateBox();
        TWarPrizeEndManager.Self.mUI.gameObject.SetActive(true);
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);

        TMainUIManger.Self.mUI.mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, -144.5728f));
    }

    public void UpDateBox()
    {
        // Box IDs are one-based here: ID 1 maps to mark index 0.
        GMark.Is(ref GManData.mPlayer.PushMapTBoxMark, mPrizeBoxData.ID - 1, false);
        TWarPrizeDetailManager.Self.mUI.SetBoxPic(mPrizeBoxData.ID);

        this.GetComponent<TextMesh>("Word_Gold_Num").text = mPrizeBoxData.MN.ToString();
        this.GetComponent<TextMesh>("Word_Silver_Num").text = mPrizeBoxData.SMN.ToString();
        this.GetComponent<TextMesh>("Word_Num_6").text = mPrizeBoxData.Diamond.ToString().ToHtmlColor("#FFFF00");
        for (int j = 0; j < mMaxCount; j++)
        {
            this.GetComponent<TextMesh>("Word_Num_" + (j + 1)).text = mPrizeBoxData.MaterialAy[j].ToString().ToHtmlColor("#FFFF00");
        }

        // The rewards are added on every call, so each UpDateBox run for a box credits it again.
        GManData.AddMoney(mPrizeBoxData.MN);
        GManData.AddSilver(mPrizeBoxData.SMN);
        GManData.AddDimond(mPrizeBoxData.Diamond);
        GManData.AddMtarial(mPrizeBoxData.MaterialAy);
    }

    public void OkBtnEvent()
    {
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
        TWarPrizeEndManager.Self.mUI.gameObject.SetActive(false);

    }
    #endregion
}
