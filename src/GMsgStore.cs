/*
 * Client-side request and reply pairs for store actions: secret-store purchases, capsule draws,
 * diamond and point-card purchases, login gifts, war prize boxes, space upgrades and revives. Most
 * Send_ methods first check the static player data in GManData; when a check fails they show a
 * message box and return without sending anything. Otherwise they show the connection indicator
 * with TConnectManager.Self.Open(), clear the socket buffer, push their arguments through TPacket
 * and send them under a two-number message code. The Rec_ methods hide the indicator with
 * Open(false) and read a result byte, where 1 is success and 2 is failure, usually followed by a
 * kind byte. They then update GManData and refresh whichever UI managers are currently open. Each
 * GetMsgTo call moves on to the next field, so fields must be read in exactly the order they
 * arrive.
 */
using UnityEngine;
using WelbeTec;
using System;
using WelbeTec_GoogleIAB;

/// <summary>
/// 檔 名 GMsgStore.cs
/// 檔案功能 檢查是否能購買
/// </summary>
public class GMsgStore
{
    /// <summary>
    /// Holds the goods price from the most recent Send_StoreBuy_Msg call. It is written before any
    /// check runs, so it keeps that price even when the request is refused locally.
    /// </summary>
    private static double purchasePrice = 0;

    /// <summary>
    /// 秘密商店購買訊息
    /// </summary>
    /// <param name="iKind"></param>
    public static void Send_StoreBuy_Msg(byte iKind, double goodsPrice)
    {
        purchasePrice = goodsPrice;
        // Kinds 1, 3, 4, 5, 6, 9 and 10 have local checks; any other kind skips the switch and is
        // sent at once. Each refusal shows a text with title 100009 and returns before the
        // indicator opens, so nothing reaches the server and the indicator is not left showing.
        switch(iKind)
        {
            case 1:
                // Energy purchase. The daily-count check comes before the diamond check, so a
                // player who is at the limit and also short of diamonds sees only the limit
                // message. For example, with a limit of 5 and BEC at 5, the request is refused.
                if (GManData.mPlayer.BEC >= GManData.BuyEnergeLimitCount())
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200140), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                // The price is compared with Diamond using a strict greater-than, so a player
                // whose diamonds exactly equal the price passes.
                if (GManData.BuyEnergyNeedDiamond() > GManData.mPlayer.KeepData.Diamond)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                break;

            case 3:
                // S-box purchase. BuyBoxNum is compared with CSystem.sItemBuyLimit before the
                // diamond price from SLatticeNeedDimand is checked.
                if (GManData.mPlayer.KeepData.BuyBoxNum >= CSystem.sItemBuyLimit)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200046), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                if (GManData.SLatticeNeedDimand() > GManData.mPlayer.KeepData.Diamond)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                break;

            case 4:
                // E-box purchase. It follows the same two-step order as kind 3, but uses the E
                // counters, the E limit and ELatticeNeedDimand.
                if (GManData.mPlayer.KeepData.BuyEBoxNum >= CSystem.sEItemBuyLimit)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200047), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                if (GManData.ELatticeNeedDimand() > GManData.mPlayer.KeepData.Diamond)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                break;
            case 5:
                // PVP cooldown clear. Only the diamond price from GetPVPCDNeedDiamond is checked;
                // a player holding exactly that many diamonds passes.
                if (GManData.mPlayer.KeepData.Diamond < GManData.GetPVPCDNeedDiamond())
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }               
                break;
            case 6:
                // PVP reset. Only diamonds are checked, against PVPResetNeedDimond.
                if (GManData.mPlayer.KeepData.Diamond < GManData.PVPResetNeedDimond())
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                break;
            case 9:
                // The price here is fixed in code rather than read from GManData. Players at VIP 3
                // or higher need 3 diamonds and others need 5. For example, a VIP 2 player with 4
                // diamonds is refused, while a VIP 3 player with 4 diamonds is sent through.
                if(GManData.mPlayer.KeepData.VIP >= 3)
                {
                    if (GManData.mPlayer.KeepData.Diamond < 3)
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                        return;
                    }
                }
                else
                {
                    if (GManData.mPlayer.KeepData.Diamond < 5)
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                        return;
                    }
                }
                break;
            case 10:
                // Buying PVP challenge attempts. Diamonds are checked against
                // GetBuyPVPChallengeNumDia.
                if (GManData.mPlayer.KeepData.Diamond < GManData.GetBuyPVPChallengeNumDia())
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                    return;
                }
                break;
        }
        // The indicator opened here is closed by Rec_StoreBuy_Msg through Open(false).
        TConnectManager.Self.Open();

        Debug.Log("Send_StoreBuy_Msg");
        // The buffer is cleared first so the packet holds only this request's kind byte when
        // SendMsg(6, 1) goes out.
        GSocket.Clear();
        TPacket.PushByte(iKind);
        GSocket.SendMsg(6, 1);
    }

    /// <summary>
    /// 秘密商店購買回應
    /// iResult 1:成功 2:失敗
    /// iKind 1:購買行動力 2:購買Ｓ格獎勵箱 3:購買Ｅ格獎勵箱
    /// </summary>
    public static void Rec_StoreBuy_Msg(ref TNetMsg iMsg)
    {
        // Applies the server's answer to a secret-store purchase. On success it reads the kind
        // byte, then a DWord diamond balance, then nothing more. On failure it reads only the kind
        // byte, so the local diamond count is left as it was.
        TConnectManager.Self.Open(false);
        Debug.Log("Rec_StoreBuy_Msg");
        byte lResult = iMsg.GetMsgToByte();

        switch(lResult)
        {
            case 1:
                byte lKind = iMsg.GetMsgToByte();
                // The local balance is replaced with the server's total instead of having a price
                // subtracted, so the two cannot drift apart even if the local price was out of
                // date.
                GManData.mPlayer.KeepData.Diamond = iMsg.GetMsgToDWord();

                switch(lKind)
                {
                    case 1:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        // An energy purchase raises the bought count, which feeds the next price
                        // and the limit check in Send_StoreBuy_Msg, and refills Energy to
                        // MaxEnergy. The store price label is refreshed only when the store
                        // manager and its UI both exist, since the screen may not be loaded.
                        GManData.AddBuyEnergerCount(1);
                        GManData.mPlayer.Energy = GManData.mPlayer.MaxEnergy;
                        if(TSecretStoreManager.Self != null && TSecretStoreManager.Self.mUI != null)
                        {
                            TSecretStoreManager.Self.mUI.SetEnergyPrice();
                        }
                        break;

                    case 3:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        // Adds 5 boxes locally. It then refreshes the S-box price on the store
                        // screen and the box count on the soldier list, each only if that screen
                        // is present.
                        GManData.AddKeepDataBox(5);
                        if (TSecretStoreManager.Self != null && TSecretStoreManager.Self.mUI != null)
                        {
                            TSecretStoreManager.Self.mUI.SetSLatticePrice();
                        }

                        if (TSoldierListManager.Self != null && TSoldierListManager.Self.mUI != null)
                        {
                            TSoldierListManager.Self.mUI.UpdateBoxNum();
                        }
                        break;

                    case 4:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        // Adds 5 E-boxes locally and refreshes the E-box price. The tool list
                        // content reset is a coroutine, so it is started through MGameSys rather
                        // than from this static method.
                        GManData.AddKeepDataEBox(5);
                        if (TSecretStoreManager.Self != null && TSecretStoreManager.Self.mUI != null)
                        {
                            TSecretStoreManager.Self.mUI.SetELatticePrice();
                        }

                        if (TToolListManager.Self != null)
                        {
                            MGameSys.DoStartCoroutine(TToolListManager.Self.mUI.ReSetContent());
                        }
                        break;
                    case 5:
                        // The PVP cooldown is cleared locally and the clear bought counted (its next price). If
                        // the screen is in ask-consumption mode the player only gets a success notice; otherwise
                        // the fight starts straight away.
                        TPVPTime.mCDSecond = 0;
                        GManData.mPlayer.PvPCD++;
                        if (TPVPManager.Self != null)
                        {
                            if(TPVPManager.Self.mUI.mAskConsumptionOn == true)
                            {
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                            }
                            else
                            {
                                TPVPManager.Self.mUI.FightToGame();
                            }
                        }
                        break;
                    
                    case 6:
                        {
                            // Records the NPC id and raises NPNum, then starts the map change to
                            // the castle as a coroutine on MGameSys.Self.
                            GManData.mPlayer.NPID = (int)ENPC.UnLockPVPChallengeNumNPC;
                            GManData.mPlayer.NPNum++;
                            MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Castle));
                        }
                        break;

                    case 7:
                        // Kinds 7 and 8 run the same steps. Both add one to RFCTN, and each passes
                        // its own kind to Rcv_ResetBox so the prize detail screen can tell the two
                        // apart.
                        GManData.mPlayer.RFCTN += 1;
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        if (TWarPrizeDetailManager.Self != null && TWarPrizeDetailManager.Self.mUI != null)
                        {
                            TWarPrizeDetailManager.Self.mUI.Rcv_ResetBox(lKind);
                        }
                        break;

                    case 8:
                        GManData.mPlayer.RFCTN += 1;
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        if (TWarPrizeDetailManager.Self != null && TWarPrizeDetailManager.Self.mUI != null)
                        {
                            TWarPrizeDetailManager.Self.mUI.Rcv_ResetBox(lKind);
                        }
                        break;

                    case 9:
                        {
                            // This kind changes nothing locally apart from the diamond balance
                            // already set above. On the world boss or guild boss map it sends that
                            // boss's message with argument 1; on any other map nothing more
                            // happens.
                            if (MLobbyMap.sNowMapState == eMap.Boss)
                            {
                                GMsgPVP.Send_WorldBoss_Msg(1);
                            }
                            else if (MLobbyMap.sNowMapState == eMap.GuildBoss)
                            {
                                GMsgPVP.Send_GuildBoss_Msg((byte)1);
                            }
                        }
                        break;
                    case 10:
                        // BPVPCHNum counts the purchases, and mChallengeNum is lowered by 5; for
                        // example, 5 becomes 0. The challenge count label is refreshed before the
                        // same notice-or-fight choice as kind 5.
                        GManData.mPlayer.BPVPCHNum++;
                        GManData.mChallengeNum -= 5;
                        if (TPVPManager.Self != null)
                        {
                            TPVPManager.Self.mUI.SetChallengeNum();

                            if (TPVPManager.Self.mUI.mAskConsumptionOn == true)
                            {
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                            }
                            else
                            {
                                TPVPManager.Self.mUI.FightToGame();
                            }
                        }
                        break;
                    case 11:
                        // Both the player's VIP stage-clear cooldown and
                        // PuzzleConst.ClearStageTime are zeroed, so the two stay in step.
                        GManData.mPlayer.VipClearStageCD = 0;
                        PuzzleConst.ClearStageTime = 0;
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                        break;
                    case 12:
                        // The cross-server counterpart of kind 5. It zeroes TCrossServerPVPTime
                        // and then either shows the notice or starts the fight, but it does not
                        // raise a purchase counter.
                        TCrossServerPVPTime.mCDSecond = 0;
                        if (TCrossServerPVPManager.Self != null)
                        {
                            if (TCrossServerPVPManager.Self.mUI.mAskConsumptionOn == true)
                            {
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                            }
                            else
                            {
                                TCrossServerPVPManager.Self.mUI.FightToGame();
                            }
                        }
                        break;
                    case 13:
                        // CHN goes down by one and BCHN up by one; for example, CHN 3 and BCHN 0
                        // become 2 and 1. The challenge label is refreshed before the
                        // notice-or-fight choice.
                        GManData.mPlayer.DSPVP.CHN--;
                        GManData.mPlayer.DSPVP.BCHN++;
                        if (TCrossServerPVPManager.Self != null)
                        {
                            TCrossServerPVPManager.Self.mUI.SetChallengeNum();

                            if (TCrossServerPVPManager.Self.mUI.mAskConsumptionOn == true)
                            {
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                            }
                            else
                            {
                                TCrossServerPVPManager.Self.mUI.FightToGame();
                            }
                        }
                        break;
                }
                break;

            case 2:
                // lKind was declared in the success section. C# gives all sections of one switch a
                // shared scope, so it is only assigned here. No balance follows the kind byte on
                // this path.
                lKind = iMsg.GetMsgToByte();
                switch(lKind)
                {
                    case 1:
                        // Failure kinds 1 to 4 show the same texts that the local checks in
                        // Send_StoreBuy_Msg use for the matching refusals. Kind 2 has its own
                        // text.
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200044), TUITextManager.Self.GetUIText(100009));
                        break;

                    case 2:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200045), TUITextManager.Self.GetUIText(100009));
                        break;

                    case 3:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200046), TUITextManager.Self.GetUIText(100009));
                        break;

                    case 4:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200047), TUITextManager.Self.GetUIText(100009));
                        break;
                    case 5:
                        // Failure kind 5 still zeroes the local PVP cooldown and then either shows
                        // text 200048 or starts the fight, like the success path. However, it does
                        // not raise PvPCD and reads no diamond balance.
                        TPVPTime.mCDSecond = 0;
                        if (TPVPManager.Self != null)
                        {
							if(TPVPManager.Self.mUI.mAskConsumptionOn==true)
							{
	                            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200048), TUITextManager.Self.GetUIText(100008));
							}
							else
							{
								TPVPManager.Self.mUI.FightToGame();
							}

                        }
                        break;

                   case 6:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200049), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 7:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200050), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 8:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200051), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 9:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200052), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 11:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200106), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 12:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200451), TUITextManager.Self.GetUIText(100009));
                        break;
                   case 13:
                       {
                           // Failure kind 13 sends the same boss follow-up messages as success
                           // kind 9, chosen by the current map.
                           if (MLobbyMap.sNowMapState == eMap.Boss)
							{
								GMsgPVP.Send_WorldBoss_Msg(1);
							}else if (MLobbyMap.sNowMapState == eMap.GuildBoss)
							{
								GMsgPVP.Send_GuildBoss_Msg((byte)1);
							}
                       }
                        break;
                   case 14:
                        
                        break;
                    case 15:
                        // Failure kind 15 zeroes the cross-server cooldown and follows the same
                        // notice-or-fight choice as success kind 12, using text 200048 for the
                        // notice.
                        TCrossServerPVPTime.mCDSecond = 0;
                        if (TCrossServerPVPManager.Self != null)
                        {
                            if (TCrossServerPVPManager.Self.mUI.mAskConsumptionOn == true)
                            {
                                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200048), TUITextManager.Self.GetUIText(100008));
                            }
                            else
                            {
                                TCrossServerPVPManager.Self.mUI.FightToGame();
                            }
                        }
                        break;
                    default:
                        // The string concatenation runs left to right, so the two bytes are joined
                        // with no separator. For example, result 2 with kind 20 logs as
                        // "錯誤訊息:220".
                        Debug.Log("錯誤訊息:" + lResult + lKind);
                        break;
                }
                break;

            default:
                Debug.Log("錯誤訊息:" + lResult);
                break;
        }

    }

    /// <summary>
    /// 扭蛋機訊息
    /// iKind 1:扭蛋 2.買GBrand 3.購買魔力生物水晶
    /// </summary>
    /// <param name="iKind"></param>
    public static void Send_CapsuleToy_Msg(byte iKind)
    {
        // In standalone mode the request is dropped silently, with no message box and no
        // indicator.
        if (CSystem.sStandaloneFlag)
            return;

        // When CheckBoxNum fails, OnMsgBoxOk is called directly and the request stops. The
        // draw-specific room checks below are reached only when this passes.
        if (TMainUIManger.Self.mUI.CheckBoxNum() == false)
        {
            TKachaLobbyManager.Self.mUI.OnMsgBoxOk();
            return;
        }

        // Each kind checks the free room it needs. Kinds 1, 2, 4 and 9 need one soldier and one
        // tool; kind 3 one tool; kind 5 eleven of each; kinds 6 and 7 ten tools; kind 8 eleven
        // soldiers; kind 10 one soldier. Kinds 0 and above 31 have no room check. The soldier
        // check always runs before the tool check, so when both are full only the soldier prompt
        // appears.
        if(iKind == 1)
        {
            // The check is now + needed > max. For example, with a max of 100 and 99 held, a
            // one-slot draw passes (100 is not above 100), but at 100 held it is refused.
            if ((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 2)
        {
            if ((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if ((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
            
        }
        else if(iKind == 3)
        {
            if((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 4)
        {
            if((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 5)
        {
            // An eleven-slot draw. For example, with 90 of 100 soldier slots used, 90 + 11 = 101 >
            // 100, so the soldier box prompt opens and nothing is sent.
            if ((GManData.mNowItemNum + 11) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if ((GManData.mNowEItemNum + 11) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 6)
        {
            if ((GManData.mNowEItemNum + 10) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 7)
        {
            if ((GManData.mNowEItemNum + 10) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 8)
        {
            if ((GManData.mNowItemNum + 11) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 9)
        {
            if ((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if ((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind == 10)
        {
            if((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        else if(iKind >= 11 && iKind <= 30)
        {
            // Kinds 11 to 30 each need ten soldiers and ten tools, except kind 25, which needs one
            // soldier and has no tool check.
            if (iKind == 25)
            {
                if ((GManData.mNowItemNum + 1) > GManData.mMaxItemNum)
                {
                    TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                    return;
                }
            }
            else
            {
                if ((GManData.mNowItemNum + 10) > GManData.mMaxItemNum)
                {
                    TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                    return;
                }

                if ((GManData.mNowEItemNum + 10) > GManData.mMaxEItemNum)
                {
                    TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                    return;
                }
            }
        }
        else if(iKind == 31)
        {
            // Kind 31 needs ten soldier slots but only one tool slot.
            if ((GManData.mNowItemNum + 10) > GManData.mMaxItemNum)
            {
                TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }

            if ((GManData.mNowEItemNum + 1) > GManData.mMaxEItemNum)
            {
                TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                return;
            }
        }
        // The same OnMsgBoxOk callback is passed to every refusal prompt above, so the lobby
        // screen is restored after the prompt closes.
        TConnectManager.Self.Open();

        Debug.Log("Send_CapsuleToy_Msg");
        GSocket.Clear();
        TPacket.PushByte(iKind);
        GSocket.SendMsg(6, 2);
    }

    /// <summary>
    /// 扭蛋機回應
    /// iResult 1:成功 2:失敗
    /// iKind 扭蛋的種類
    /// </summary>
    public static void Rec_CapsuleToy_Msg(ref TNetMsg iMsg)
    {
        // Both the result and kind bytes are read before branching, whatever the result. A success
        // then reads a cost followed by one or more draw records. Each record is word, word, byte,
        // byte, word, byte, except kinds 3 and 7, whose records stop after the second byte. A
        // layout that does not match the server's would shift every later field.
        Debug.Log("Rec_CapsuleToy_Msg");
        byte lResult = iMsg.GetMsgToByte();
        byte lKind = iMsg.GetMsgToByte();
        TConnectManager.Self.Open(false);
        switch (lResult)
        {
            case 1:
                switch (lKind)
                {
                    case 1:
                        {
                            // The first word is the cost. Negating a ushort promotes it to int, so
                            // a cost of 300 becomes -300 and is subtracted through AddEdicts.
                            ushort lXP = iMsg.GetMsgToWord();
                            // Single draws still fill one-element arrays. The same field order as
                            // the multi-draw loops is kept, and each value is passed on as element
                            // 0.
                            ushort[] lNewXP = new ushort[1];
                            ushort[] lOldXP = new ushort[1];
                            byte[] lTeam = new byte[1];
                            byte[] lClass = new byte[1];
                            ushort[] lItemID = new ushort[1];
                            byte[] lKind2 = new byte[1];
                            lNewXP[0] = iMsg.GetMsgToWord();
                            lOldXP[0] = iMsg.GetMsgToWord();
                            lTeam[0] = iMsg.GetMsgToByte();
                            lClass[0] = iMsg.GetMsgToByte();
                            lItemID[0] = iMsg.GetMsgToWord();
                            lKind2[0] = iMsg.GetMsgToByte();

                            GManData.AddEdicts(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggAnim(lNewXP[0], lOldXP[0], lTeam[0], lClass[0], lItemID[0], lKind2[0]));
                        }
                        break;
                    case 2:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[1];
                            ushort[] lOldXP = new ushort[1];
                            byte[] lTeam = new byte[1];
                            byte[] lClass = new byte[1];
                            ushort[] lItemID = new ushort[1];
                            byte[] lKind2 = new byte[1];
                            lNewXP[0] = iMsg.GetMsgToWord();
                            lOldXP[0] = iMsg.GetMsgToWord();
                            lTeam[0] = iMsg.GetMsgToByte();
                            lClass[0] = iMsg.GetMsgToByte();
                            lItemID[0] = iMsg.GetMsgToWord();
                            lKind2[0] = iMsg.GetMsgToByte();

                            // Kind 2 has the same layout as kind 1 but charges through AddFShip.
                            GManData.AddFShip(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggAnim(lNewXP[0], lOldXP[0], lTeam[0], lClass[0], lItemID[0], lKind2[0]));
                        }
                        break;
                    case 3:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[1];
                            ushort[] lOldXP = new ushort[1];
                            byte[] lTeam = new byte[1];
                            byte[] lClass = new byte[1];
                            // The new value and the team are read only to advance past them. The
                            // weapon animation receives just the old value and the class.
                            lNewXP[0] = iMsg.GetMsgToWord();
                            lOldXP[0] = iMsg.GetMsgToWord();
                            lTeam[0] = iMsg.GetMsgToByte();
                            lClass[0] = iMsg.GetMsgToByte();

                            GManData.AddSilver(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggWeaponAnim(lOldXP[0], lClass[0]));

                        }
                        break;
                    case 4:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[1];
                            ushort[] lOldXP = new ushort[1];
                            byte[] lTeam = new byte[1];
                            byte[] lClass = new byte[1];
                            ushort[] lItemID = new ushort[1];
                            byte[] lKind2 = new byte[1];
                            lNewXP[0] = iMsg.GetMsgToWord();
                            lOldXP[0] = iMsg.GetMsgToWord();
                            lTeam[0] = iMsg.GetMsgToByte();
                            lClass[0] = iMsg.GetMsgToByte();
                            lItemID[0] = iMsg.GetMsgToWord();
                            lKind2[0] = iMsg.GetMsgToByte();

                            // Kind 4 charges diamonds and also adds one GBrand, one for each draw.
                            GManData.AddDimond(-lXP);
                            GManData.AddGBrand(1);
                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggAnim(lNewXP[0], lOldXP[0], lTeam[0], lClass[0], lItemID[0], lKind2[0]));
                        }
                        break;
                    case 5:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            // These arrays are sized by CSystem.sEggX11, and the loop reads
                            // exactly that many records. The server must send the same count for
                            // the fields that follow to line up.
                            ushort[] lNewXP = new ushort[CSystem.sEggX11];
                            ushort[] lOldXP = new ushort[CSystem.sEggX11];
                            byte[] lTeam = new byte[CSystem.sEggX11];
                            byte[] lClass = new byte[CSystem.sEggX11];
                            ushort[] lItemID = new ushort[CSystem.sEggX11];
                            byte[] lKind2 = new byte[CSystem.sEggX11];
                            for (int i = 0; i < CSystem.sEggX11; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }
                            // The cost is taken from diamonds, GBrand rises by the number of
                            // records read, and AddEngeryItem(1, 2) is applied before the
                            // eleven-record animation starts.
                            GManData.AddDimond(-lXP);
                            GManData.AddGBrand(CSystem.sEggX11);
                            GManData.AddEngeryItem(1, 2);
                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg11Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    case 6:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX10];
                            ushort[] lOldXP = new ushort[CSystem.sEggX10];
                            byte[] lTeam = new byte[CSystem.sEggX10];
                            byte[] lClass = new byte[CSystem.sEggX10];
                            ushort[] lItemID = new ushort[CSystem.sEggX10];
                            byte[] lKind2 = new byte[CSystem.sEggX10];
                            for (int i = 0; i < CSystem.sEggX10; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }

                            // Kind 6 reads sEggX10 full records and charges through AddFShip.
                            GManData.AddFShip(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg10Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    case 7:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX10];
                            ushort[] lOldXP = new ushort[CSystem.sEggX10];
                            byte[] lTeam = new byte[CSystem.sEggX10];
                            byte[] lClass = new byte[CSystem.sEggX10];
                            // Kind 7 records have only four fields each, so this loop reads fewer
                            // bytes for each record than the other multi-draw loops.
                            for (int i = 0; i < CSystem.sEggX10; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                            }

                            GManData.AddSilver(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggWeapon10Anim(lOldXP, lClass));

                        }
                        break;
                    case 8:
                        {
                            // Only kind 8 sends its cost as a DWord.
                            UInt32 lXP = iMsg.GetMsgToDWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX11];
                            ushort[] lOldXP = new ushort[CSystem.sEggX11];
                            byte[] lTeam = new byte[CSystem.sEggX11];
                            byte[] lClass = new byte[CSystem.sEggX11];
                            ushort[] lItemID = new ushort[CSystem.sEggX11];
                            byte[] lKind2 = new byte[CSystem.sEggX11];
                            for (int i = 0; i < CSystem.sEggX11; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }

                            // Negating a UInt32 gives a long, which is then cast to int. For
                            // example, a cost of 50000 becomes -50000 before AddMoney.
                            GManData.AddMoney((int)-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg11Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    case 9:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[1];
                            ushort[] lOldXP = new ushort[1];
                            byte[] lTeam = new byte[1];
                            byte[] lClass = new byte[1];
                            ushort[] lItemID = new ushort[1];
                            byte[] lKind2 = new byte[1];
                            lNewXP[0] = iMsg.GetMsgToWord();
                            lOldXP[0] = iMsg.GetMsgToWord();
                            lTeam[0] = iMsg.GetMsgToByte();
                            lClass[0] = iMsg.GetMsgToByte();
                            lItemID[0] = iMsg.GetMsgToWord();
                            lKind2[0] = iMsg.GetMsgToByte();

                            GManData.AddDimond(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEggAnim(lNewXP[0], lOldXP[0], lTeam[0], lClass[0], lItemID[0], lKind2[0]));
                            // GDNum2 goes up by one for a single diamond draw of this kind, and
                            // kind 11 adds sEggX10 for its ten-record version.
                            GManData.mPlayer.GDNum2 ++;
                        }
                        break;
                    case 11:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX10];
                            ushort[] lOldXP = new ushort[CSystem.sEggX10];
                            byte[] lTeam = new byte[CSystem.sEggX10];
                            byte[] lClass = new byte[CSystem.sEggX10];
                            ushort[] lItemID = new ushort[CSystem.sEggX10];
                            byte[] lKind2 = new byte[CSystem.sEggX10];
                            for (int i = 0; i < CSystem.sEggX10; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }

                            GManData.AddDimond(-lXP);
                            GManData.mPlayer.GDNum2 += CSystem.sEggX10;
                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg10Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    case 12:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX10];
                            ushort[] lOldXP = new ushort[CSystem.sEggX10];
                            byte[] lTeam = new byte[CSystem.sEggX10];
                            byte[] lClass = new byte[CSystem.sEggX10];
                            ushort[] lItemID = new ushort[CSystem.sEggX10];
                            byte[] lKind2 = new byte[CSystem.sEggX10];
                            for (int i = 0; i < CSystem.sEggX10; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }

                            // Kind 12 is the ten-record version of kind 1 and charges through
                            // AddEdicts.
                            GManData.AddEdicts(-lXP);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg10Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    case 13:
                        {
                            ushort lXP = iMsg.GetMsgToWord();
                            ushort[] lNewXP = new ushort[CSystem.sEggX10];
                            ushort[] lOldXP = new ushort[CSystem.sEggX10];
                            byte[] lTeam = new byte[CSystem.sEggX10];
                            byte[] lClass = new byte[CSystem.sEggX10];
                            ushort[] lItemID = new ushort[CSystem.sEggX10];
                            byte[] lKind2 = new byte[CSystem.sEggX10];
                            for (int i = 0; i < CSystem.sEggX10; i++)
                            {
                                lNewXP[i] = iMsg.GetMsgToWord();
                                lOldXP[i] = iMsg.GetMsgToWord();
                                lTeam[i] = iMsg.GetMsgToByte();
                                lClass[i] = iMsg.GetMsgToByte();
                                lItemID[i] = iMsg.GetMsgToWord();
                                lKind2[i] = iMsg.GetMsgToByte();
                            }

                            // Kind 13 charges diamonds and adds one GBrand for each of the sEggX10
                            // records, matching kind 4 for single draws.
                            GManData.AddDimond(-lXP);
                            GManData.AddGBrand(CSystem.sEggX10);

                            MGameSys.DoStartCoroutine(TKachaLobbyManager.Self.mUI.PlayTurnEgg10Anim(lNewXP, lOldXP, lTeam, lClass, lItemID, lKind2));
                        }
                        break;
                    // Success kinds with no case here, such as 10 or 14 to 31, only log and hand
                    // control back to the lobby through OnMsgBoxOk. Their records are not read and
                    // nothing is charged locally.
                    default:
                        Debug.Log("錯誤訊息:" + lResult + lKind);
                        TKachaLobbyManager.Self.mUI.OnMsgBoxOk();
                        break;
                }

                break;
            case 2:
                switch (lKind)
                {
                    case 1:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200053), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 2:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200054), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 3:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200055), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 4:
                        TMainUIManger.Self.mUI.ShowSoldierBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 5:
                        TMainUIManger.Self.mUI.ShowToolBox(TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 6:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200185), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 7:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200184), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 8:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200650), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    case 9:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200766), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        break;
                    default:
                        Debug.Log("錯誤訊息:" + lResult + lKind);
                        break;
                }
                break;


            default:
                Debug.Log("錯誤訊息:" + lResult);
                break;
        }


    }

    /// <summary>
    /// 去Google買鑽石的訊息
    /// iKind 1:買60顆鑽石 2:買150顆鑽石 3:買320顆鑽石 4:買400顆鑽石 5:買900顆鑽石 6:月卡
    /// </summary>
    /// <param name="iKind"></param>
    public static void Send_BuyJewel_Msg(byte iKind)
    {
        if (CSystem.sStandaloneFlag)
            return;

        TConnectManager.Self.Open();

        Debug.Log("Send_BuyJewel_Msg");

        GSocket.Clear();
        TPacket.PushByte(iKind);
        GSocket.SendMsg(6, 3);
    }

    /// <summary>
    /// 買鑽石的伺服器回應
    /// iResult 1:成功  2:失敗
    /// iKind 1:買60顆鑽石 2:買150顆鑽石 3:買320顆鑽石 4:買400顆鑽石 5:買900顆鑽石 6:月卡
    /// </summary>
    /// <param name="iMsg"></param>
    public static void Rec_BuyJewel_Msg(ref TNetMsg iMsg)
    {
        // Reads both the result and kind bytes before branching. A success adds the purchased
        // count through the jewel store UI, and then applies two one-time marks kept in EverMark.
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_BuyJewel_Msg");

        byte lResult = iMsg.GetMsgToByte();
        byte lKind = iMsg.GetMsgToByte();
        switch(lResult)
        {
            case 1:
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200043), TUITextManager.Self.GetUIText(100008));
                TJewelStoreManager.Self.mUI.AddJewelCount(lKind);

                // The first purchase of kind 1 records mark 2, closes the banner and recomputes
                // VIP through SetVIP. The condition tests mark 2 first, so this block runs only
                // while that mark is not yet recorded.
                if(lKind == 1 && !GMark.Is(GManData.mPlayer.KeepData.EverMark, 2))
                {
                    GMark.Is(ref GManData.mPlayer.KeepData.EverMark, 2, true);
                    TJewelStoreManager.Self.mUI.CloseBanner();
                    GManData.SetVIP();
                }

                // The first purchase of any kind records mark 1 and closes the first-refill offer.
                // If the very first purchase is kind 1, both blocks run in the same call.
                if (!GMark.Is(GManData.mPlayer.KeepData.EverMark, 1))
                {
                    GMark.Is(ref GManData.mPlayer.KeepData.EverMark, 1, true);
                    TJewelStoreManager.Self.mUI.CloseFirstRefill();
                }
                break;

            case 2:
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009));
                break;

            default:
                Debug.Log("錯誤訊息:" + lResult + lKind);
                break;
        }
    }

    /// <summary>
    /// 登入獎勵訊息
    /// </summary>
    public static void Send_LoginGift_Msg()
    {
        // Each of the 8 pending gifts, flagged in LoginGiftMark, is checked on its own against the
        // caps: 1,000,000,000 money and 1,000,000 silver. For example, Money 999,990,000 with a
        // gift of 20,000 totals 1,000,010,000, which is above the cap, so the claim is refused.
        // Gifts are not summed, and the money check wins when both would overflow.
        for (int i = 0; i < 8; i++ )
        {
            if(GMark.Is(GManData.mPlayer.KeepData.LoginGiftMark, i))
            {
                if(GManData.mPlayer.Money + MNoviceTeachUI.mLoginGift[i].Money > 1000000000)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200201) + TUITextManager.Self.GetUIText(200356), string.Empty);
                    return;
                }
                else if (GManData.mPlayer.SMoney + MNoviceTeachUI.mLoginGift[i].SMoney > 1000000)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200202) + TUITextManager.Self.GetUIText(200356), string.Empty);
                    return;
                }

            }
        }

        // This request carries no payload and has no standalone check; only the empty 6-4 message
        // is sent.
        TConnectManager.Self.Open();

        Debug.Log("Send_LoginGift_Msg");

        GSocket.Clear();
        GSocket.SendMsg(6, 4);
    }

    /// <summary>
    /// 登入獎勵訊息回應
    /// </summary>
    /// <param name="iMsg"></param>
    public static void Rec_LoginGift_Msg(ref TNetMsg iMsg)
    {
        // Clears bTimeZero on every reply. On success the kind byte is 1-based: the rewards and
        // the mark cleared use entry kind - 1, while the next countdown uses entry kind.
        TConnectManager.Self.Open(false);
        Debug.Log("Rec_LoginGift_Msg");
        byte lResult = iMsg.GetMsgToByte();
        TActivityGiftTime.bTimeZero = false;
        switch(lResult)
        {
            case 1:
                byte iKind = iMsg.GetMsgToByte();
                // For example, kind 2 grants the money, diamonds and silver of mLoginGift[1] and
                // clears mark 1.
                GManData.AddMoney(MNoviceTeachUI.mLoginGift[iKind - 1].Money);
                GManData.AddDimond(MNoviceTeachUI.mLoginGift[iKind - 1].Diamond);
                GManData.AddSilver(MNoviceTeachUI.mLoginGift[iKind - 1].SMoney);
                GMark.Is(ref GManData.mPlayer.KeepData.LoginGiftMark ,iKind - 1, false);
                // A new countdown is set only while some gift mark remains. For example, if
                // mLoginGift[2].LoginMin is 30, mSecond becomes 1800.
                if(GManData.mPlayer.KeepData.LoginGiftMark != 0)
                {
                    TActivityGiftTime.mSecond = MNoviceTeachUI.mLoginGift[iKind].LoginMin * 60;
                }
                // The claim time is stored as the server time held in GManData.mSeverTime, not the
                // device clock.
                GManData.mPlayer.LoginGiftTime = GManData.mSeverTime;
                break;

            case 2:
                iKind = iMsg.GetMsgToByte();
                switch(iKind)
                {
                    case 1:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200290), TUITextManager.Self.GetUIText(200156));
                        // On failure kind 1, the server follows the kind byte with the remaining
                        // wait as a word, and it replaces the local countdown.
                        TActivityGiftTime.mSecond = iMsg.GetMsgToWord();
                        break;

                    case 2:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200291), TUITextManager.Self.GetUIText(200156));
                        break;

                    default:
                        Debug.Log("錯誤訊息" + lResult + iKind);
                        break;
                }
                break;

            default:
                Debug.Log("錯誤訊息" + lResult);
                break;
        }
    }

    /// <summary>
    /// 大戰獎勵獎勵訊息
    /// </summary>
    /// <param name="iKind"></param>
    public static void Send_GetPrizeBox_Msg(byte iKind)
    {
        if (CSystem.sStandaloneFlag)
            return;

        TConnectManager.Self.Open();

        Debug.Log("Send_GetPrizeBox_Msg");

        GSocket.Clear();
        TPacket.PushByte(iKind);
        GSocket.SendMsg(6, 5);
    }

    /// <summary>
    /// 大戰獎勵獎勵訊息回應
    /// </summary>
    public static void Rec_GetPrizeBox_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_GetPrizeBox_Msg");

        byte lResult = iMsg.GetMsgToByte();

        switch (lResult)
        {
            case 1:
                // The success payload is read as JSON into TPMBoxResult and stored on the war
                // prize end screen, which then shows it through ToWarPrizeEnd.
                TWarPrizeEndManager.Self.mUI.mPrizeBoxData = iMsg.GetMsgToJsonType<TPMBoxResult>(true);
                TWarPrizeEndManager.Self.mUI.ToWarPrizeEnd();
                break;
            case 2:
                // Failure kinds 1 to 3 each show their own text; any other kind is only logged.
                byte iKind = iMsg.GetMsgToByte();
                switch (iKind)
                {

                    case 1:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(10260), TUITextManager.Self.GetUIText(100009));
                        break;

                    case 2:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(10261), TUITextManager.Self.GetUIText(100009));
                        break;
                    case 3:
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(10262), TUITextManager.Self.GetUIText(100009));
                        break;

                    default:
                        Debug.Log("錯誤訊息:" + lResult + iKind);
                        break;
                }
                break;
            default:
                Debug.Log("錯誤訊息:" + lResult);
                break;
        }
    }



    /// <summary>
    /// 增加SPAce訊息 1 容量 2 花晶鑰匙消除格子
    /// </summary>
    public static void Send_AddSTA_Msg(byte iKind)
    {
        if (CSystem.sStandaloneFlag)
            return;

        TConnectManager.Self.Open();

        Debug.Log("Send_AddSTA_Msg");

        GSocket.Clear();
        TPacket.PushByte(iKind);
        GSocket.SendMsg(3, 9);
    }

    /// <summary>
    /// 增加SPAce訊息回應
    /// </summary>
    public static void Rec_AddSTA_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_AddSTA_Msg");

        byte lResult = iMsg.GetMsgToByte();

        switch (lResult)
        {
            case 1:
                byte lKind = iMsg.GetMsgToByte();
                // The kind byte from the reply is passed to AddUGECount, which applies the upgrade
                // on the STA info screen.
                TSTAInfoManager.Self.mUI.AddUGECount(lKind);
                break;
             case 2:
                string lStr = string.Empty;
                // Failure kinds 1 to 3 map to their own texts, and any other kind falls back to
                // text 200065. Results other than 1 or 2 match no case and are ignored without a
                // log.
                byte iKind = iMsg.GetMsgToByte();
                switch(iKind)
                {
                    case 1:
                        lStr = TUITextManager.Self.GetUIText(200104);
                        break;
                    case 2:
                        lStr = TUITextManager.Self.GetUIText(200114);
                        break;
                    case 3:
                        lStr = TUITextManager.Self.GetUIText(200123);
                        break;
                    default:
                        lStr = TUITextManager.Self.GetUIText(200065);
                    break;
                }
                MInfoBox.Self.ShowMessage(lStr, TUITextManager.Self.GetUIText(100009));
                break;
        }
    }
    /// <summary>
    /// 復活訊我 1. 全滿復活 2.花晶兵復活  3.鑰匙物件復活 4.花晶物件復活
    /// </summary>
    public static void Send_Revive_Msg(byte iPos)
    {
        if (CSystem.sStandaloneFlag)
            return;

        TConnectManager.Self.Open();

        GSocket.Clear();
        TPacket.PushByte(iPos);
        GSocket.SendMsg(6, 6);
    }
    /// <summary>
    /// 復活訊息回應
    /// </summary>
    /// <param name="iMsg"></param>

    public static void Rec_Revive_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        byte lResult = iMsg.GetMsgToByte();

        switch (lResult)
        {
            case 1:
                // On success, the revive itself is carried out by Puzzle.Self.StoreRevive; this
                // method changes no player data.
                Puzzle.Self.StoreRevive();
                break;
            case 2:
                string lStr = string.Empty;
                // The failure text is chosen by kind, with 200065 as the fallback, and is shown
                // with an empty title.
                byte lKind = iMsg.GetMsgToByte();
                switch (lKind)
                {
                    case 1:
                        lStr = TUITextManager.Self.GetUIText(200114);
                        break;
                    case 2:
                        lStr = TUITextManager.Self.GetUIText(200115);
                        break;
                    case 3:
                        lStr = TUITextManager.Self.GetUIText(200116);
                        break;
                    case 4:
                        lStr = TUITextManager.Self.GetUIText(200117);
                        break;
                    default:
                        lStr = TUITextManager.Self.GetUIText(200065);
                        break;
                }
                MInfoBox.Self.ShowMessage(lStr, string.Empty);
                break;
        }
    } 
    /// <summary>
    /// 購買卡點 
    /// </summary>
    /// <param name="iCardID"></param>
    /// <param name="iCardPass"></param>
    /// <param name="iCardKind"></param>
    public static void Send_BuyPoint_Msg(string iCardID, string iCardPass, ushort iCardKind)
    {
        if (CSystem.sStandaloneFlag)
            return;

        TConnectManager.Self.Open();

        GSocket.Clear();
        TPacket.PushStringByWordLen(iCardID);
        TPacket.PushStringByWordLen(iCardPass);
        TPacket.PushWord(iCardKind);
        GSocket.SendMsg(6, 8);
    }

    /// <summary>
    /// 購買卡點回應
    /// </summary>
    /// <param name="iMsg"></param>
    public static void Rec_BuyPoint_Msg(ref TNetMsg iMsg)
    {
        // The indicator is closed only at the end of this method, after every branch, including
        // the default.
        byte lResult = iMsg.GetMsgToByte();

        switch (lResult)
        {
            case 1:
                // Success carries two ints: the diamonds added and the new total. For example, add
                // 100 and total 1100 show as "100" + text 200411, a line break, then text 200412 +
                // "1100" + text 200208.
                int lAddDiamond = iMsg.GetMsgToInt();
                int lTotalDiamond = iMsg.GetMsgToInt();
                MInfoBox.Self.ShowMessage
                    (lAddDiamond + TUITextManager.Self.GetUIText(200411) + "\n" + TUITextManager.Self.GetUIText(200412) + lTotalDiamond + TUITextManager.Self.GetUIText(200208)
                    , TUITextManager.Self.GetUIText(200155));
                Debug.Log("Msg 6-8:  Result 成功 add " + lAddDiamond + " total " + lTotalDiamond);

                // The local diamond count is not set from lTotalDiamond here. Fresh player data of
                // kind BuyPointPrice is requested instead.
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.BuyPointPrice);
                break;
            case 2:
                string lStr = string.Empty;
                byte lKind = iMsg.GetMsgToByte();
                // Failure kinds 1 and 2 show the same text, 200404. Kinds 3 to 5 each have their
                // own text, and any other kind is only logged.
                if (lKind == 1)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200404), TUITextManager.Self.GetUIText(200156));
                }
                else if(lKind == 2)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200404), TUITextManager.Self.GetUIText(200156));
                }
                else if(lKind == 3)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200406), TUITextManager.Self.GetUIText(200156));
                }
                else if(lKind == 4)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200407), TUITextManager.Self.GetUIText(200156));
                }
                else if(lKind == 5)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200408), TUITextManager.Self.GetUIText(200156));
                }

                Debug.Log("Msg 6-8:  Result 失敗 kind " + lKind);
                break;

            default:
                Debug.Log("Msg 6-8:  Result " + lResult);
                break;
        }
        TConnectManager.Self.Open(false);
    }     
}
