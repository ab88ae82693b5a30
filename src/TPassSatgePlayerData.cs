/*
 * UI handles for one player on a cleared stage: text meshes, an element sprite, the player object
 * and soldier objects.
 */
using UnityEngine;

public struct TPassSatgePlayerData
{
    public TextMesh Name;
    public TextMesh FightPower;
    public TextMesh Rank;
    public TextMesh Evaluate;
    public UIFilledSprite Element;
    public GameObject Player;
    public GameObject[] SoldierAy;  // Size = c_MaxMSoldierKind
}
