/*
 * Draws a string with a dark outline by placing eight copies of the main TextMesh behind it, each
 * nudged 0.02 units in one of the eight compass directions. Init must run before Text is set,
 * because the setter writes into the copies that Init creates. Setting Text pushes the same string
 * to the main mesh and to every copy, and tints every copy black.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class MTextHemming : MonoBehaviour
{    
    TextMesh mMainText;
    TextMesh[] mTextAy;

    string mColor;
    string mText;
    
    public void Init()
    {
        mMainText = GetComponent<TextMesh>();
        mTextAy = new TextMesh[8];

        for (int i = 0; i < 8;++i)
        {
            // Each copy takes its alignment, anchor, font size and character size from the main
            // mesh so the glyphs line up. Changes made to the main mesh after Init are not passed
            // on to the copies.
            mTextAy[i] = GBuild.GetBuildPrefab < TextMesh >("TextMesh/Text", "Name");
            this.AddChild(mTextAy[i].gameObject);
            mTextAy[i].gameObject.LocalScale(Vector3.one);
            TDynamicTextManager.Self.AddFont(mTextAy[i]);
            mTextAy[i].alignment = mMainText.alignment;
            mTextAy[i].anchor = mMainText.anchor;
            mTextAy[i].fontSize = mMainText.fontSize;
            mTextAy[i].characterSize = mMainText.characterSize;
        }

        // The z offset of 0.01 puts every copy slightly behind the main text. Four copies sit on
        // the diagonals and four on the axes.
        mTextAy[0].gameObject.LocalPostion(new Vector3(0.02f, 0.02f, 0.01f));
        mTextAy[1].gameObject.LocalPostion(new Vector3(-0.02f, 0.02f, 0.01f));
        mTextAy[2].gameObject.LocalPostion(new Vector3(0.02f, -0.02f, 0.01f));
        mTextAy[3].gameObject.LocalPostion(new Vector3(-0.02f, -0.02f, 0.01f));
        mTextAy[4].gameObject.LocalPostion(new Vector3(0.02f, 0f, 0.01f));
        mTextAy[5].gameObject.LocalPostion(new Vector3(-0.02f, 0f, 0.01f));
        mTextAy[6].gameObject.LocalPostion(new Vector3(0f, -0.02f, 0.01f));
        mTextAy[7].gameObject.LocalPostion(new Vector3(0f, 0.02f, 0.01f));
    }

    public string Text
    {
        get
        {
            return mText;
        }
        set
        {
            mText = value;
            mMainText.text = mText;
            mMainText.color = new Color(255, 255, 0);

            for (int i = 0; i < 8; ++i)
            {
                mTextAy[i].text = mText;
                mTextAy[i].color = new Color(0, 0, 0);
            }
        }
    }

    public string Color
    {
        get
        {
            return mColor;
        }
        set
        {
            mColor = value;
        }
    }
}
