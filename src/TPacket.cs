/*
 * Runs a non-blocking TCP client, with an optional UDP listener, that exchanges framed messages.
 * Each frame is a 6-byte header followed by a body. The header holds a 2-byte marker, a 2-byte
 * total length including the header, a message number and a sub-number. Update drives everything
 * once per call: CheckConnect advances the connection state, OnSocketRead decodes whole frames
 * into the Cmds ring, CheckSend flushes the outgoing byte queue, and Handle_Commands calls the
 * handlers registered with AddMsgProcs. Callers build a body with the TPacket Push helpers, then
 * call SendMsg, which adds the header, queues the bytes and keeps a copy in sSendTemp for
 * resending after a reconnect. Initialization must run before any of this, since it allocates the
 * buffers, ring and handler table.
 */
using UnityEngine;
using System.Text;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// A saved message: the header bytes are copied one by one, so later rewrites of the shared
/// FSendHeader leave this copy unchanged.
/// </summary>
public struct TSendTemp
{
    public byte[] SendHeader;
    public ByteArray SendBuf;

    public TSendTemp(byte[] iSendHeader, ByteArray iSendBuf)
    {
        SendHeader = new byte[iSendHeader.Length];
        for (int i = 0; i < iSendHeader.Length; i++)
            SendHeader[i] = iSendHeader[i];

        SendBuf = new ByteArray(iSendBuf);
    }
}

public class GSocket : TPacket
{
    /// <summary>
    /// Ring of received commands plus the handler table, shared by reading and dispatch.
    /// </summary>
    public static TCommands Cmds;

    /// <summary>
    /// sOnConnect and sOnDiconnect are raised by CheckConnect, sOnLinkFail by a failed or refused
    /// connect, and sOnSystemError by a resend with no saved message.
    /// </summary>
    public static TOnEvent sOnConnect = null;
    public static TOnEvent sOnDiconnect = null;
    public static TOnEvent sOnLinkFail = null;
    public static TOnEvent sOnStartConnect = null;
    public static TOnEvent sOnSendMessage = null;
    public static TOnEvent sOnRecMessage = null;

    public static TOnEvent sOnSystemError = null;

    /// <summary>
    /// Marker bytes in the same machine byte order that Decode_Packet reads them in.
    /// </summary>
    static byte[] cHeadAy;

    static ushort cHead = 0xB3ED;

    static int FMaxRecBuf = 512 * 1024;

    /// <summary>
    /// Ring capacity; CmdHead equal to CmdTail means the ring is empty.
    /// </summary>
    static int FMaxCmds = 1024;

    static TGateHeader FRecHeader;
    /// <summary>
    /// One header array reused for every outgoing message.
    /// </summary>
    static byte[] FSendHeader = new byte[6];
    static ByteArray FRecBuf;
    static Socket FSocket = null;
    static UdpClient FUdpListener = null;
    static IPEndPoint FIPEndPoint = null;

    /// <summary>
    /// Connect moves this to Connecting, and CheckConnect moves it to Connect. Send or read
    /// failures set SockError, which the next CheckConnect turns into a disconnect.
    /// </summary>
    static EConnectStatus sConnectStatus = EConnectStatus.Disconnect;
    static string sIP;
    static int sPort = 15800;

    static TSendTemp sSendTemp;

    static int sLimitTimeOut = 1000;


    /// <summary>
    /// Outgoing byte queue: bytes [0, sendsize) wait to be written; the array grows but never
    /// shrinks.
    /// </summary>
    static byte[] sbuffer = new byte[65536];
    static int sendsize = 0;

    static GSocket()
    {
        cHeadAy = BitConverter.GetBytes(cHead);
        sSendTemp = new TSendTemp();
        // A null SendHeader means no message is saved for resending.
        sSendTemp.SendHeader = null;
        FRecBuf = new ByteArray();
    }

    static void PushSend(byte[] data)
    {
        if (data == null || data.Length <= 0)
            return;

        if (data.Length + sendsize > sbuffer.Length)
        {
            // Grows to exactly what is needed plus 8 KiB of slack. For example, with 65000 queued
            // and 1000 more, the new array holds 74192 bytes.
            byte[] cnew = new byte[data.Length + sendsize + 1024 * 8];
            Array.Copy(sbuffer, cnew, sendsize);
            sbuffer = cnew;
        }

        Array.Copy(data, 0, sbuffer, sendsize, data.Length);
        sendsize += data.Length;
    }

    static void PushSend(byte[] data, int count)
    {
        // Returns without queuing anything if count exceeds the array.
        if (data == null || data.Length < count)
            return;

        if (count + sendsize > sbuffer.Length)
        {
            byte[] cnew = new byte[count + sendsize + 1024 * 8];
            Array.Copy(sbuffer, cnew, sendsize);
            sbuffer = cnew;
        }

        Array.Copy(data, 0, sbuffer, sendsize, count);
        sendsize += count;
    }

    static void CheckSend()
    {
        if (sendsize <= 0 || sConnectStatus != EConnectStatus.Connect)
            return;

        try
        {
            SocketError error = SocketError.Success;
            // At most one Send per call; anything left waits for the next Update.
            int sended = FSocket.Send(sbuffer, 0, sendsize, SocketFlags.None, out error);
            if (sended > 0)
            {
                // On a partial write the unsent tail moves to the front. For example, with 100
                // queued and 40 sent, 60 bytes shift to index 0.
                if (sended < sendsize)
                {
                    sendsize -= sended;
                    Array.Copy(sbuffer, sended, sbuffer, 0, sendsize);
                }
                else
                {
                    sendsize = 0;
                }
            }
            else
            {
                // Sending nothing because the socket would block is not an error; the bytes stay
                // queued.
                switch (error)
                {
                    case SocketError.Success:
                    case SocketError.WouldBlock:
                        break;

                    default:
                        sConnectStatus = EConnectStatus.SockError;
                        break;
                }
            }
        }
        catch
        {
            sConnectStatus = EConnectStatus.SockError;
        }
    }

    /// <summary>
    /// Returns true when a whole frame sits at the front of RecBuf. The frame body is copied into
    /// Cmd.Value, and its array is reused when it is large enough. RecBuf.Index is set to the frame
    /// length so DecodeAll can drop those bytes. For example, a length field of 10 gives a 4-byte
    /// body taken from offset 6.
    /// </summary>
    static bool Decode_Packet(ref TNetMsg Cmd, ref ByteArray RecBuf)
    {
        int iHeaderSize = 6;

        if (RecBuf.Size >= iHeaderSize)
        {
            FRecHeader.Header = BitConverter.ToUInt16(RecBuf.Data, 0);

            if (FRecHeader.Header == cHead)
            {
                FRecHeader.PacketLen = BitConverter.ToUInt16(RecBuf.Data, 2);
                FRecHeader.MsgNo = RecBuf.Data[4];
                FRecHeader.SubNo = RecBuf.Data[5];

                // Index is set even for an incomplete frame, but nothing is consumed until the
                // function returns true.
                RecBuf.Index = Math.Min(RecBuf.Size, FRecHeader.PacketLen);

                if (RecBuf.Size < FRecHeader.PacketLen)
                    return false;

                Cmd.MsgNo = FRecHeader.MsgNo;
                Cmd.SubNo = FRecHeader.SubNo;
                Cmd.Value.Index = 0;
                Cmd.Value.Size = Math.Max(0, FRecHeader.PacketLen - iHeaderSize);

                if (Cmd.Value.Size > 0)
                {
                    if (Cmd.Value.Data == null || Cmd.Value.Size > Cmd.Value.Data.Length)
                        Cmd.Value.Data = new byte[Cmd.Value.Size];

                    Array.Copy(RecBuf.Data, iHeaderSize, Cmd.Value.Data, 0, Cmd.Value.Size);
                }

                return true;
            }
            else
            {
                // A wrong marker discards the whole buffer; there is no search for the next
                // marker.
                RecBuf.Size = 0;
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public static void Update()
    {
        // State is advanced first, so a socket that has just connected is read in the same call.
        CheckConnect();

        if (sConnectStatus == EConnectStatus.Connect)
        {
            try
            {
                OnSocketRead();
            }
            catch
            {
                // A read failure is handled by the next call's CheckConnect, which disconnects and
                // raises sOnDiconnect.
                sConnectStatus = EConnectStatus.SockError;
            }
        }

        CheckSend();

        // Dispatch comes last, so bytes that handlers queue are written by the next Update.
        Handle_Commands(ref Cmds);
    }

    public static void OnSocketRead()
    {
        // TCP and UDP data share one receive buffer, and both are tagged as source 0.
        SocketRead(ref FSocket, ref Cmds, ref FRecBuf, Decode_Packet, 0);
        UdpSocketRead(ref FUdpListener, ref Cmds, ref FRecBuf, Decode_Packet, 0, FIPEndPoint);
    }

    public static void Clear()
    {
        SendBuf.Size = 0;
    }

    /// <summary>
    /// Queues a message only if a socket exists, without saving it for resend or reconnecting.
    /// SendBuf.Size is not reset here, unlike SendMsg.
    /// </summary>
    public static void SendMsgDontConnect(byte Kind1, byte Kind2)
    {
        if (FSocket == null)
            return;

        FSendHeader[0] = cHeadAy[0];
        FSendHeader[1] = cHeadAy[1];

        // The length field is the low two bytes of body size plus 6; a 10-byte body gives 16.
        Array.Copy(BitConverter.GetBytes(SendBuf.Size + FSendHeader.Length), 0, FSendHeader, 2, 2);
        FSendHeader[4] = Kind1;
        FSendHeader[5] = Kind2;

        try
        {
            if (FSocket == null)
                throw new NullReferenceException();

            PushSend(FSendHeader);
            PushSend(SendBuf.Data, SendBuf.Size);
        }
        catch (Exception error)
        {
            Debug.Log(error);
        }
    }

    public static void SendMsg(byte Kind1, byte Kind2)
    {
        // With no socket the message is only saved, and a new connection is started. The saved
        // copy is queued later by ReConnect or HandleAfterLink.
        if (FSocket == null)
        {
            FSendHeader[0] = cHeadAy[0];
            FSendHeader[1] = cHeadAy[1];

            Array.Copy(BitConverter.GetBytes(SendBuf.Size + FSendHeader.Length), 0, FSendHeader, 2, 2);
            FSendHeader[4] = Kind1;
            FSendHeader[5] = Kind2;
            ResetSendTemp();

            sSendTemp = new TSendTemp(FSendHeader, SendBuf);

            Disconnect();
            Connect();
        }
        else if (FSocket != null)
        {
            FSendHeader[0] = cHeadAy[0];
            FSendHeader[1] = cHeadAy[1];

            Array.Copy(BitConverter.GetBytes(SendBuf.Size + FSendHeader.Length), 0, FSendHeader, 2, 2);
            FSendHeader[4] = Kind1;
            FSendHeader[5] = Kind2;

            try
            {
                ResetSendTemp();

                // Saved before queuing, so the same message can be queued again after a reconnect.
                sSendTemp = new TSendTemp(FSendHeader, SendBuf);

                if (FSocket == null)
                    throw new NullReferenceException();

                PushSend(FSendHeader);
                PushSend(SendBuf.Data, SendBuf.Size);
            }
            catch (Exception error)
            {
                ResetSendTemp();

                sSendTemp = new TSendTemp(FSendHeader, SendBuf);
                Debug.Log(error);

                Disconnect();
                Connect();
            }
        }

        // Every path clears the body, so the next message starts empty.
        SendBuf.Size = 0;
    }

    /// <summary>
    /// Queues the saved message again. With none saved it raises sOnSystemError, and with no socket
    /// it starts a new connection.
    /// </summary>
    public static void ReConnect()
    {
        if (sSendTemp.SendHeader == null)
        {
            if (sOnSystemError != null)
                sOnSystemError();

            return;
        }
        try
        {
            if (FSocket == null)
                throw new NullReferenceException();

            PushSend(sSendTemp.SendHeader);
            PushSend(sSendTemp.SendBuf.Data, sSendTemp.SendBuf.Size);
            Debug.Log("save3" + sSendTemp.SendHeader[4] + "-" + sSendTemp.SendHeader[5]);
        }
        catch (Exception error)
        {
            Debug.Log(error);
            Debug.Log("save4" + sSendTemp.SendHeader[4] + "-" + sSendTemp.SendHeader[5]);
            Disconnect();
            Connect();
        }
    }

    /// <summary>
    /// Same as ReConnect without the logging.
    /// </summary>
    public static void HandleAfterLink()
    {
        if (sSendTemp.SendHeader == null)
        {
            if (sOnSystemError != null)
                sOnSystemError();

            return;
        }
        try
        {
            if (FSocket == null)
                throw new NullReferenceException();

            PushSend(sSendTemp.SendHeader);
            PushSend(sSendTemp.SendBuf.Data, sSendTemp.SendBuf.Size);
        }
        catch (Exception error)
        {
            Debug.Log(error);
            Disconnect();
            Connect();
        }
    }

    /// <summary>
    /// Also chooses the address family of the next socket that ResetSocket creates, so it takes
    /// effect on the first socket only if called before Initialization.
    /// </summary>
    public static void SetIPPort(string iIP, int iPort)
    {
        sIP = iIP;
        sPort = iPort;
    }

    /// <summary>
    /// A non-blocking connect normally ends in a WouldBlock exception, which counts as Connecting.
    /// CheckConnect finishes the connection later. Only the first resolved address is tried.
    /// </summary>
    public static void Connect(string ip, int port)
    {
        try
        {
            ResetSocket();
            IPAddress[] aAddr = Dns.GetHostAddresses(ip);

            FSocket.Connect(aAddr[0].ToString(), port);
            sConnectStatus = EConnectStatus.Connecting;


        }
        catch (SocketException error)
        {
            switch (error.SocketErrorCode)
            {
                case SocketError.WouldBlock:
                case SocketError.AlreadyInProgress:
                case SocketError.Success:
                    sConnectStatus = EConnectStatus.Connecting;
                    break;
                default:
                    //連接出錯
                    sConnectStatus = EConnectStatus.SockError;
                    Debug.Log("連線出錯:" + error);
                    if (sOnLinkFail != null)
                        sOnLinkFail();
                    break;
            }
        }
        catch (Exception error)
        {
            //連接出錯
            sConnectStatus = EConnectStatus.SockError;
            Debug.Log("連線出錯:" + error);
            if (sOnLinkFail != null)
                sOnLinkFail();
        }
    }

    /// <summary>
    /// Creates a socket only when none exists. The socket uses IPv6 if the first address resolved
    /// for sIP contains a colon, and IPv4 otherwise.
    /// </summary>
    public static void ResetSocket()
    {
        if (FSocket == null)
        {
            AddressFamily AF_MODE = AddressFamily.InterNetwork;

            if (!string.IsNullOrEmpty(sIP))
            {

                IPAddress[] aAddr = Dns.GetHostAddresses(sIP);
                if (aAddr[0].ToString().Contains(":"))
                {
                    AF_MODE = AddressFamily.InterNetworkV6;
                }

            }
            FSocket = new Socket(AF_MODE, SocketType.Stream, ProtocolType.Tcp);
            FSocket.ReceiveBufferSize = Max_SendBuf;
            FSocket.SendTimeout = sLimitTimeOut;
            FSocket.ReceiveTimeout = sLimitTimeOut;
            FSocket.Blocking = false;
            // Clears the outgoing queue, so bytes queued for an old connection are not written to
            // the new one.
            sendsize = 0;
            Debug.Log("重置SOCKET");
        }

    }

    public static void ResetSendTemp()
    {
        sSendTemp = new TSendTemp();
        sSendTemp.SendHeader = null;
    }

    public static void Connect()
    {
        Connect(sIP, sPort);
    }

    /// <summary>
    /// Binds a local UDP port. When the endpoint already exists, only its address changes and its
    /// port stays as before.
    /// </summary>
    public static void UdpConnect(string ip, Int32 port)
    {
        IPAddress ipadd = IPAddress.Parse(ip);

        if (FIPEndPoint != null)
            FIPEndPoint.Address = ipadd;
        else
            FIPEndPoint = new IPEndPoint(ipadd, port);

        FUdpListener = new UdpClient(port);
    }

    public static void Disconnect()
    {
        if (FSocket != null)
        {
            // Shutdown is attempted only on a connected socket; the socket is always closed,
            // nulled and marked Disconnect.
            if (FSocket.Connected)
            {
                try
                {
                    if (FSocket == null)
                        throw new NullReferenceException();
                    
                    FSocket.Shutdown(SocketShutdown.Both);
                }
                catch(Exception error)
                {
                    Debug.Log(error);
                }
            }
            FSocket.Close();
        }

        sConnectStatus = EConnectStatus.Disconnect;
        FSocket = null;

        if (FUdpListener != null)
        {
            FUdpListener.Close();
            FUdpListener = null;
        }
    }

    public static void Initialization()
    {
        // Quality level 0 keeps 65535 bytes; any other level uses 2^20 − 1 = 1048575. ResetSocket
        // reads this value, so it must be set first.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            Max_SendBuf = Max_RecBufSize;
        }
        else
        {
            Max_SendBuf = (int)Mathf.Pow(2, 20) - 1;
        }
        ResetSocket();


        Init_Buf();

        FRecBuf.Data = new byte[FMaxRecBuf];

        // One handler slot for each message number and sub-number pair.
        Cmds.NetMsgProcs = new TNetMessageProc[255, 255];
        Cmds.RecPacket = new byte[FMaxRecBuf];
        Cmds.Cmds = new TNetMsg[FMaxCmds];
        // Every ring slot is allocated up front, so decoding fills existing objects.
        for (int i = 0; i < FMaxCmds; i++)
            Cmds.Cmds[i] = new TNetMsg();

    
    }

    public static void Finalization()
    {
        // After this, Handle_Commands stops because Cmds.Cmds is null.
        Disconnect();

        Free_Buf();

        FRecBuf.Data = null;

        Cmds.NetMsgProcs = null;
        Cmds.RecPacket = null;
        Cmds.Cmds = null;
    }

    public static void AddMsgProcs(byte iKind1, byte iKind2, TNetMessageProc iProc)
    {
        // A later registration for the same pair replaces the earlier one.
        Cmds.NetMsgProcs[iKind1, iKind2] = iProc;
    }

    public static void CheckConnect()
    {
        // A null socket leaves the state unchanged, including after Disconnect has nulled it.
        if (FSocket == null)
            return;

        switch (sConnectStatus)
        {
            case EConnectStatus.Connecting:
                if (!FSocket.Connected)
                {
                    // A connect that has finished without connecting was refused or failed.
                    if (FSocket.Poll(0, SelectMode.SelectWrite) && !FSocket.Connected)
                    {
                        Disconnect();
                        if (sOnLinkFail != null)
                            sOnLinkFail();
                    }
                    return;
                }
                
                // Connected while marked Connecting: the connect has finished.
                Debug.Log("sOnConnect");
                sConnectStatus = EConnectStatus.Connect;
                if (sOnConnect != null)
                    sOnConnect();

                break;
            // Failures found while sending or reading are turned into a disconnect here, followed
            // by sOnDiconnect.
            case EConnectStatus.SockError:
                Disconnect();
                Debug.Log("sOnDiconnect");
                if (sOnDiconnect != null)
                    sOnDiconnect();

                break;
        }
    }
}

/// <summary>
/// Base of the socket transport: the outgoing message body with its push helpers (little-endian, appended at
/// SendBuf.Size), and the reading of whole frames into the command ring and their dispatch.
/// </summary>
public class TPacket
{
    /// <summary>
    /// A frame's length field is 16 bits, so no frame is longer than this.
    /// </summary>
    public const int Max_RecBufSize = 65535;

    /// <summary>
    /// ResetSocket applies this as the TCP receive buffer size.
    /// </summary>
    public static int Max_SendBuf = Max_RecBufSize;
    public static ByteArray SendBuf;

    public static void Init_Buf()
    {
        SendBuf = new ByteArray();
        // The body starts at 1024 bytes and grows in Push.
        SendBuf.Data = new byte[1024];
    }

    public static void Free_Buf()
    {
        SendBuf = null;
    }

    static void Push(byte[] iData)
    {
        // Grows to double the size or to what is needed, whichever is larger. For example, with
        // 1020 of 1024 used, pushing 8 bytes gives 2048.
        if (SendBuf.Size + iData.Length > SendBuf.Data.Length)
            Array.Resize(ref SendBuf.Data, Math.Max(SendBuf.Data.Length * 2, SendBuf.Size + iData.Length));
        Array.Copy(iData, 0, SendBuf.Data, SendBuf.Size, iData.Length);
        SendBuf.Size += iData.Length;
    }

    public static void PushByte(byte iValue) { Push(new byte[] { iValue }); }
    public static void PushWord(ushort iValue) { Push(BitConverter.GetBytes(iValue)); }
    public static void PushInt(int iValue) { Push(BitConverter.GetBytes(iValue)); }
    public static void PushDWord(uint iValue) { Push(BitConverter.GetBytes(iValue)); }

    /// <summary>
    /// The UTF-8 bytes of the text after their count as a word.
    /// </summary>
    public static void PushStringByWordLen(string iText)
    {
        // Null counts as empty text. "hé" is pushed as the word 3 followed by 3 bytes, since é
        // takes two bytes in UTF-8.
        byte[] aBytes = Encoding.UTF8.GetBytes(iText ?? string.Empty);
        PushWord((ushort)aBytes.Length);
        Push(aBytes);
    }

    /// <summary>
    /// Appends what the socket has to the buffer and decodes the whole frames in it; no data waiting is not an
    /// error, a closed connection is.
    /// </summary>
    public static void SocketRead(ref Socket iSocket, ref TCommands iCmds, ref ByteArray iRecBuf, TDecodePacketProc iDecode, int iWho)
    {
        if (iSocket == null)
            return;
        SocketError aError;
        // Reads into the free space after the bytes already buffered.
        int aCount = iSocket.Receive(iRecBuf.Data, iRecBuf.Size, iRecBuf.Data.Length - iRecBuf.Size, SocketFlags.None, out aError);
        if (aCount <= 0)
        {
            if (aError == SocketError.WouldBlock)
                return;
            // Zero bytes with no error means the peer closed, which is reported as
            // ConnectionReset; Update's catch turns this into SockError.
            throw new SocketException((int)(aError == SocketError.Success ? SocketError.ConnectionReset : aError));
        }
        iRecBuf.Size += aCount;
        DecodeAll(ref iCmds, ref iRecBuf, iDecode, iWho);
    }

    public static void UdpSocketRead(ref UdpClient iClient, ref TCommands iCmds, ref ByteArray iRecBuf, TDecodePacketProc iDecode, int iWho, IPEndPoint iEndPoint)
    {
        if (iClient == null || iClient.Available <= 0)
            return;
        IPEndPoint aFrom = iEndPoint;
        byte[] aData = iClient.Receive(ref aFrom);
        // Bytes of a datagram that do not fit in the free space are dropped.
        Array.Copy(aData, 0, iRecBuf.Data, iRecBuf.Size, Math.Min(aData.Length, iRecBuf.Data.Length - iRecBuf.Size));
        iRecBuf.Size += Math.Min(aData.Length, iRecBuf.Data.Length - iRecBuf.Size);
        DecodeAll(ref iCmds, ref iRecBuf, iDecode, iWho);
    }

    /// <summary>
    /// Queues each whole frame and drops its bytes; a frame shorter than its 6-byte header is an error that
    /// drops the buffer.
    /// </summary>
    static void DecodeAll(ref TCommands iCmds, ref ByteArray iRecBuf, TDecodePacketProc iDecode, int iWho)
    {
        // Decodes into the ring slot at the tail, and stops when the buffer is empty or the front
        // frame is incomplete or bad.
        while (iRecBuf.Size > 0 && iDecode(ref iCmds.Cmds[iCmds.CmdTail], ref iRecBuf))
        {
            if (iRecBuf.Index < 6)
            {
                iRecBuf.Size = 0;
                return;
            }
            iCmds.Who = iWho;
            iCmds.CmdTail = (iCmds.CmdTail + 1) % iCmds.Cmds.Length;
            // Shifts the remaining bytes to the front. For example, with 20 bytes buffered and a
            // 12-byte frame, bytes 12 to 19 move to 0 and Size becomes 8.
            iRecBuf.Size -= iRecBuf.Index;
            Array.Copy(iRecBuf.Data, iRecBuf.Index, iRecBuf.Data, 0, iRecBuf.Size);
            iRecBuf.Index = 0;
        }
    }

    /// <summary>
    /// Runs the handler registered for each queued command, oldest first.
    /// </summary>
    public static void Handle_Commands(ref TCommands iCmds)
    {
        while (iCmds.Cmds != null && iCmds.CmdHead != iCmds.CmdTail)
        {
            int aIndex = iCmds.CmdHead;
            // The head moves before the handler runs; MsgNo and SubNo stay on iCmds for the
            // handler to read.
            iCmds.CmdHead = (iCmds.CmdHead + 1) % iCmds.Cmds.Length;
            iCmds.MsgNo = iCmds.Cmds[aIndex].MsgNo;
            iCmds.SubNo = iCmds.Cmds[aIndex].SubNo;
            TNetMessageProc aProc = iCmds.NetMsgProcs[iCmds.MsgNo, iCmds.SubNo];
            if (aProc != null)
                aProc(ref iCmds.Cmds[aIndex]);
            else
                Debug.Log("No handler for message " + iCmds.MsgNo + "-" + iCmds.SubNo);
        }
    }
}
