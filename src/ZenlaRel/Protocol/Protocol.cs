/*
 * Runs a flash boot-loader session as a byte-driven state machine over ThreeThreadRW: handshake,
 * chip ID, optional parameter set and power-on, start, packet transfer, stop and an optional
 * reset. Each received byte goes to the DataHandler of the current ProtocolState. MainTimer
 * enforces that state's reply timeout, and BurnTimer limits each packet's burn time by its erase
 * kind. PacketList is walked by two cursors: MainNode for sending and BurnNode for completion.
 * OnError, Abort and OnProtocolFinish each stop work, call OnExit and return to the handshake
 * state; subclasses supply packing, baud-rate change and ID parsing and checking.
 */
using Extensions;
using Utilities;
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using TimeSpan = System.TimeSpan;


namespace ZenlaRel.Protocol
{
    public abstract class Protocol : ThreeThreadRW, IReloadText
    {
        /// <summary>
        /// Retry limit shared by the data-timeout, CRC-NACK and parameter-NACK paths; each compares
        /// against it differently, so the number of resends allowed differs.
        /// </summary>
        public const int TxRetryThreshold = 3;
        /// <summary>
        /// MainTimer tick in ms during the handshake, when it repeats to drive progress instead of
        /// firing once.
        /// </summary>
        public const int ShakehandTimerPeriod = 100;
        public const int DefaultTimeout = 200;

        public static string info_StartProcess0 { get; protected set; }
        public static string info_StartProcess1 { get; protected set; }
        public static string info_OperationDone0 { get; protected set; }
        public static string info_OperationDone1 { get; protected set; }
        public static string info_OperationTimeout { get; protected set; }
        public static string info_ProgramTimeout { get; protected set; }
        public static string info_IDError { get; protected set; }
        public static string info_PartNumberError { get; protected set; }
        public static string info_TxRetryError { get; protected set; }
        public static string info_SendDone { get; protected set; }
        public static string info_ResetDone { get; protected set; }
        public static string info_FlashID { get; protected set; }
        public static string info_Capacity { get; protected set; }
        public static string info_PartNumber { get; protected set; }
        public static string info_DeviceOpenFailed { get; protected set; }
        public static string info_TimerException { get; protected set; }

        /// <summary>
        /// Loads the message texts shared by all instances; info_ProgramTimeout and
        /// info_TxRetryError are format strings that receive a packet address.
        /// </summary>
        public static void ReloadStaticText(IGetText iRes)
        {
            info_StartProcess0 = iRes.GetText("Protocol.StartProcess0");
            info_StartProcess1 = iRes.GetText("Protocol.StartProcess1");
            info_OperationDone0 = iRes.GetText("Protocol.OperationDone0");
            info_OperationDone1 = iRes.GetText("Protocol.OperationDone1");
            info_OperationTimeout = iRes.GetText("Protocol.OperationTimeout");
            info_ProgramTimeout = iRes.GetText("Protocol.ProgramTimeout");
            info_IDError = iRes.GetText("Protocol.IDError");
            info_PartNumberError = iRes.GetText("Protocol.PartNumberError");
            info_TxRetryError = iRes.GetText("Protocol.TxRetryError");
            info_SendDone = iRes.GetText("Protocol.SendDone");
            info_ResetDone = iRes.GetText("Protocol.ResetDone");
            info_FlashID = iRes.GetText("Protocol.FlashID");
            info_Capacity = iRes.GetText("Protocol.Capacity");
            info_PartNumber = iRes.GetText("Protocol.PartNumber");
            info_DeviceOpenFailed = iRes.GetText("Protocol.DeviceOpenFailed");
            info_TimerException = iRes.GetText("Protocol.TimerException");
        }

        /// <summary>
        /// Sets this instance's timeout messages, reported when a state's MainTimer expires; a null
        /// source leaves them unchanged.
        /// </summary>
        protected virtual void InternalResetText(IGetText iRes)
        {
            if (iRes == null)
            {
                return;
            }
            WaitShakeHandACK.TimeOutInfo = iRes.GetText("Protocol.WaitShakeHandACK");
            WaitID.TimeOutInfo = iRes.GetText("Protocol.WaitID");
            WaitAskID.TimeOutInfo = iRes.GetText("Protocol.WaitAskID");
            WaitSetParaACK.TimeOutInfo = iRes.GetText("Protocol.WaitSetParaACK");
            WaitPowerOnACK.TimeOutInfo = iRes.GetText("Protocol.WaitPowerOnACK");
            WaitStartACK.TimeOutInfo = iRes.GetText("Protocol.WaitStartACK");
            WaitTxACK.TimeOutInfo = iRes.GetText("Protocol.WaitTxACK");
            WaitStopACK.TimeOutInfo = iRes.GetText("Protocol.WaitStopACK");
            WaitResetACK.TimeOutInfo = iRes.GetText("Protocol.WaitResetACK");
        }

        public void ReloadText(IGetText iRes)
        {
            InternalResetText(iRes);
        }

        protected abstract LinkedList<Packet> DoPack(FlashCapacity cap);
        protected abstract void ChangeBaudrate();
        protected abstract void OnExit();
        protected abstract ChipID ChipID_Resolve(byte[] ID13Bytes);
        protected abstract string ChipID_Check(ChipID chipID);

        #region Events

        private Action<ProtocolReport, string> mReport;
        /// <summary>
        /// Removing before adding keeps a handler subscribed at most once, so subscribing it twice
        /// still yields one call per report.
        /// </summary>
        public event Action<ProtocolReport, string> Report
        {
            add
            {
                mReport -= value;
                mReport += value;
            }
            remove
            {
                mReport -= value;
            }
        }

        protected virtual void OnReport(ProtocolReport type, string info)
        {
            if (mReport == null)
            {
                return;
            }
            mReport(type, info);
        }
        
        private Action<int> mProgress;
        /// <summary>
        /// Same at-most-once subscription as Report; receives the current progress value.
        /// </summary>
        public event Action<int> Progress
        {
            add
            {
                mProgress -= value;
                mProgress += value;
            }
            remove
            {
                mProgress -= value;
            }
        }

        protected virtual void OnProgress(int val)
        {
            if (mProgress == null)
            {
                return;
            }
            mProgress(val);
        }
        
        private Action<int> mProgressSet;
        /// <summary>
        /// Receives the progress maximum: the handshake budget in ms during the handshake, then the
        /// packet count.
        /// </summary>
        public event Action<int> ProgressSet
        {
            add
            {
                mProgressSet -= value;
                mProgressSet += value;
            }
            remove
            {
                mProgressSet -= value;
            }
        }
        protected virtual void OnProgressSet(int MaxVal)
        {
            if (mProgressSet == null)
            {
                return;
            }
            mProgressSet(MaxVal);
        }
        #endregion

        /// <summary>
        /// MainTimer is a one-shot reply timeout for the current state, periodic only during the
        /// handshake; BurnTimer is armed per packet until the chip reports it done.
        /// </summary>
        protected Timer MainTimer, BurnTimer;
        protected LinkedList<Packet> PacketList;
        /// <summary>
        /// MainNode is the packet last sent, and BurnNode is the oldest packet not yet reported
        /// done. In half duplex they move together; in full duplex MainNode may run ahead.
        /// </summary>
        protected LinkedListNode<Packet> MainNode, BurnNode;

        #region protocol states
        private const int DefaultRxIDBytes = 13;
        /// <summary>
        /// Length of the ID reply; the ReceiveID_Bytes setter also reallocates RxBuffer to match.
        /// </summary>
        private int _ReceiveID_Bytes = DefaultRxIDBytes;
        protected byte[] RxBuffer = new byte[DefaultRxIDBytes];

        /// <summary>
        /// One protocol step: the handler for each received byte, the reply timeout in ms and the
        /// text reported when it expires.
        /// </summary>
        protected class ProtocolState
        {
            public Action<byte> DataHandler;
            public int TimeOut;
            public string TimeOutInfo;
            public ProtocolState() { }
            public ProtocolState(Action<byte> dataHandler, int timeout)
            {
                DataHandler = dataHandler;
                TimeOut = timeout;
            }
            public ProtocolState(Action<byte> dataHandler, int timeout, string timeout_info)
            {
                DataHandler = dataHandler;
                TimeOut = timeout;
                TimeOutInfo = timeout_info;
            }
        }

        #endregion

        protected ProtocolPara Para;

        #region protocol variables
        protected ProtocolState
            WaitShakeHandACK, WaitID, WaitAskID,
            WaitSetParaACK, WaitPowerOnACK, WaitStartACK,
            WaitTxACK, WaitStopACK, WaitResetACK;
        /// <summary>
        /// Assigning through CurrentState also resets the counters and re-arms MainTimer. Assigning
        /// this field directly, as the shutdown paths and StartShakeHand do, leaves the timer
        /// alone.
        /// </summary>
        protected ProtocolState _CurrentState;

        /// <summary>
        /// Its meaning depends on the state: ID bytes received in WaitID, ACKs seen in
        /// WaitPowerOnACK, and otherwise a flag that the next byte is a NACK error code. The flag
        /// is 1 in the transfer and parameter states, and -1 after ACKFilter sees a NACK.
        /// </summary>
        protected int RxCounter;
        /// <summary>
        /// Counts resends in the current state; in full-duplex transfer it also counts completions
        /// seen while waiting for RAM space.
        /// </summary>
        protected int TxRetryCounter;
        /// <summary>
        /// Completed packets, fed to the Progress event.
        /// </summary>
        protected int BurnPacketCounter;
        protected ChipID ID;
        /// <summary>
        /// Completions to wait for after a RAMFull NACK before the stalled packet is resent.
        /// </summary>
        protected const int WaitRamFullThreshold = 1;
        /// <summary>
        /// Written on the receive path and read in the timer callback; volatile, so the timer
        /// thread sees the latest value. While set, a WaitTxACK timeout fails instead of resending.
        /// </summary>
        protected volatile bool WaitRAMFull;
        #endregion

        #region public properties
        public bool Succeed { get; private set; }
        public bool RstOnFinish { get; set; } = true;
        public bool HalfDuplex { get; set; } = true;
        /// <summary>
        /// The whole handshake budget in ms, not a single timer period.
        /// </summary>
        public virtual int ShakehandTimeout
        {
            get { return WaitShakeHandACK.TimeOut; }
            set { WaitShakeHandACK.TimeOut = value; }
        }
        #endregion

        #region helper
        protected int ReceiveID_Bytes
        {
            get { return _ReceiveID_Bytes; }
            set
            {
                _ReceiveID_Bytes = value;
                RxBuffer = new byte[value];
            }
        }
        /// <summary>
        /// Setting a state clears RxCounter and TxRetryCounter and restarts MainTimer as a one-shot
        /// with that state's TimeOut; null stops it.
        /// </summary>
        protected ProtocolState CurrentState
        {
            get { return _CurrentState; }
            set
            {
                _CurrentState = value;
                RxCounter = 0;
                TxRetryCounter = 0;
                MainTimer.Change(value != null ? value.TimeOut : -1, -1);
            }
        }

        #endregion

        protected DateTime StartTime;

        /// <summary>
        /// Action on a WaitTxACK timeout: None fails at once, SendCurrent resends the same packet,
        /// and SendNext first moves on to the next packet, then resends that one.
        /// </summary>
        protected enum TimeoutAction
        {
            None, SendCurrent, SendNext
        }
        protected TimeoutAction TxAckTimeoutAction = TimeoutAction.SendCurrent;
        /// <summary>
        /// Both timers start disabled, and timeouts are in ms. WaitID gives the chip 20 ms to send
        /// its ID before OnMainTimeOut sends an explicit request and switches to WaitAskID, which
        /// shares the handler.
        /// </summary>
        public Protocol()
        {
            MainTimer = new Timer(MainTimerCallback, this, -1, -1);
            BurnTimer = new Timer(BurnTimerCallback, this, -1, -1);

            WaitShakeHandACK = new ProtocolState(WaitShakeHandACK_Handler, 20000);
            WaitID = new ProtocolState(WaitID_Handler, 20);
            WaitAskID = new ProtocolState(WaitID_Handler, 150);
            WaitSetParaACK = new ProtocolState(WaitSetParaACK_Handler, 150);
            WaitPowerOnACK = new ProtocolState(WaitPowerOnACK_Handler, 250);
            WaitStartACK = new ProtocolState(WaitStartACK_Handler, 150);
            WaitTxACK = new ProtocolState(WaitTxACK_Handler, 500);
            WaitStopACK = new ProtocolState(WaitStopACK_Handler, 150);
            WaitResetACK = new ProtocolState(WaitResetACK_Handler, 150);
            _CurrentState = WaitShakeHandACK;
        }

        /// <summary>
        /// Unlike OnError, stops the session whatever its state and reports only Stopped.
        /// </summary>
        public virtual void Abort()
        {
            MainTimer.Stop();
            BurnTimer.Stop();
            Succeed = false;
            RxCounter = 0;
            TxRetryCounter = 0;
            BurnPacketCounter = 0;
            StopWorking();
            OnExit();
            _CurrentState = WaitShakeHandACK;
            OnReport(ProtocolReport.Stopped, string.Empty);
        }

        /// <summary>
        /// Ignored unless the session is Working, so a failure after shutdown reports nothing;
        /// otherwise it reports the error, then Stopped.
        /// </summary>
        protected virtual void OnError(ProtocolReport type, string info)
        {
            if (State != ThreeThreadState.Working)
            {
                return;
            }
            MainTimer.Stop();
            BurnTimer.Stop();
            Succeed = false;
            RxCounter = 0;
            TxRetryCounter = 0;
            BurnPacketCounter = 0;
            StopWorking();
            OnExit();
            _CurrentState = WaitShakeHandACK;
            OnReport(type, info);
            OnReport(ProtocolReport.Stopped, string.Empty);
        }

        /// <summary>
        /// Elapsed time runs from StartTime, which the handshake ACK resets, so the reported
        /// seconds exclude the handshake wait; for example, 12.345 s shows as 12.35.
        /// </summary>
        protected virtual void OnProtocolFinish()
        {
            Succeed = true;
            RxCounter = 0;
            TxRetryCounter = 0;
            BurnPacketCounter = 0;
            StopWorking();
            OnExit();
            _CurrentState = WaitShakeHandACK;
            TimeSpan ts = DateTime.Now - StartTime;
            OnReport(ProtocolReport.Success, info_OperationDone0 + ts.TotalSeconds.ToString("N2") + info_OperationDone1);
            OnReport(ProtocolReport.Stopped, string.Empty);
        }
        
        /// <summary>
        /// Blocks until the worker stops, then returns whether the session ended through
        /// OnProtocolFinish.
        /// </summary>
        public bool WaitForExit()
        {
            WaitStopped();
            return Succeed;
        }

        /// <summary>
        /// Runs on a thread-pool thread; any exception thrown while handling a timeout becomes a
        /// TimeOut error carrying the exception text.
        /// </summary>
        private static void MainTimerCallback(object obj)
        {
            var p = obj as Protocol;
            try
            {
                p.OnMainTimeOut();
            }
            catch (Exception e)
            {
                p.OnError(ProtocolReport.TimeOut, info_TimerException + e);
            }
        }

        private static void BurnTimerCallback(object obj)
        {
            var p = obj as Protocol;
            try
            {
                p.OnBurnTimeOut();
            }
            catch (Exception e)
            {
                p.OnError(ProtocolReport.TimeOut, info_TimerException + e);
            }
        }

        /// <summary>
        /// Fires when BurnNode's packet has not completed in time; that packet's address goes into
        /// the message.
        /// </summary>
        protected virtual void OnBurnTimeOut()
        {
            OnError(ProtocolReport.TimeOut, info_OperationTimeout + string.Format(info_ProgramTimeout, BurnNode.Value.Addr));
        }

        /// <summary>
        /// Re-arms MainTimer as a one-shot without touching the counters, unlike the CurrentState
        /// setter.
        /// </summary>
        protected void ResetTimeout(ProtocolState state)
        {
            MainTimer.Change(state.TimeOut, -1);
        }

        /// <summary>
        /// The limit comes from BurnTimeOutTable, indexed by the erase kind of BurnNode's packet.
        /// </summary>
        protected void ResetBurnTimeout()
        {
            BurnTimer.Change(ProtocolBase.BurnTimeOutTable[(byte)BurnNode.Value.Erase], -1);
        }

        /// <summary>
        /// Bytes are dispatched one at a time to whichever state is current at that moment. When a
        /// handler switches state mid-buffer, the rest of the same buffer goes to the new handler.
        /// </summary>
        protected override void DataReceived(byte[] data)
        {
            foreach (var b in data)
            {
                _CurrentState.DataHandler(b);
            }
        }

        /// <summary>
        /// Called on each 100 ms handshake tick, it reports elapsed ms as progress while within the
        /// budget; for example, 2.05 s elapsed gives 2050 of 20000. Past the budget it flushes,
        /// stops the timer and returns false, so the caller reports the timeout.
        /// </summary>
        protected bool OnShakeHandTimeOut_ShowProgress()
        {
            TimeSpan ts = DateTime.Now - StartTime;
            int total = (int)Math.Ceiling(ts.TotalMilliseconds);
            if (total <= WaitShakeHandACK.TimeOut)
            {
                OnProgress(total);
                return true;
            }
            TxFlush();
            MainTimer.Stop();
            return false;
        }

        /// <summary>
        /// Dispatches on the state whose timer expired: branches that return have recovered, and
        /// falling through to the end reports that state's TimeOutInfo as an error.
        /// </summary>
        protected virtual void OnMainTimeOut()
        {
            if (_CurrentState == WaitShakeHandACK)
            {
                if (OnShakeHandTimeOut_ShowProgress())
                {
                    return;
                }
            }
            else if (_CurrentState == WaitID)
            {
                // Switching to WaitAskID resets RxCounter, so any partial ID bytes are dropped; a
                // WaitAskID timeout of 0 or less skips the request and fails instead.
                if (WaitAskID.TimeOut > 0)
                {
                    SendBytesReq(ProtocolBase.AskIDPkt);
                    CurrentState = WaitAskID;
                    return;
                }
            }
            else if (_CurrentState == WaitPowerOnACK)
            {
                // Exactly one ACK means the baud rate was changed but no second ACK arrived; the
                // session moves on to the start command anyway.
                if (RxCounter == 1)
                {
                    SendBytesReq(ProtocolBase.StartPkt);
                    CurrentState = WaitStartACK;
                    return;
                }
            }
            else if (_CurrentState == WaitTxACK)
            {
                var action = TxAckTimeoutAction;
                if (action != TimeoutAction.None && !WaitRAMFull)
                {
                    // With SendCurrent, timeouts 1 to 3 resend the packet and the fourth fails.
                    // With SendNext, the first timeout sends the following packet instead of
                    // resending.
                    int retryCount = ++TxRetryCounter;
                    if (action == TimeoutAction.SendNext && retryCount == 1)
                    {
                        if (NextPacket(ref MainNode))
                        {
                            SendCurrentPkt();
                            ResetTimeout(WaitTxACK);
                        }
                        return;
                    }

                    if (retryCount <= TxRetryThreshold)
                    {
                        SendCurrentPkt();
                        ResetTimeout(WaitTxACK);
                        return;
                    }
                }
                // Reached with action None, while waiting for RAM space, or past the retry limit;
                // the message includes MainNode's address.
                OnError(ProtocolReport.TimeOut, info_OperationTimeout + string.Format("{0}, Addr0x{1:X}", WaitTxACK.TimeOutInfo, MainNode.Value.Addr));
                return;
            }
            OnError(ProtocolReport.TimeOut, info_OperationTimeout + _CurrentState.TimeOutInfo);
        }

        #region Report
        
        /// <summary>
        /// Resets the counters and reports the budget in seconds, so 20000 ms shows as 20.0. It
        /// then sets the progress maximum to the budget in ms and runs MainTimer periodically.
        /// </summary>
        protected virtual void StartShakeHand()
        {
            RxCounter = 0;
            TxRetryCounter = 0;
            BurnPacketCounter = 0;
            int timeout = WaitShakeHandACK.TimeOut;
            StartTime = DateTime.Now;
            double tms = timeout;

            OnReport(ProtocolReport.Info, info_StartProcess0 + (tms / 1000).ToString("N1") + info_StartProcess1);
            OnProgressSet(timeout);
            OnProgress(0);
            _CurrentState = WaitShakeHandACK;
            MainTimer.Change(ShakehandTimerPeriod, ShakehandTimerPeriod);
        }

        /// <summary>
        /// Every byte other than the ACK is ignored here. On ACK, StartTime restarts, and the state
        /// change arms the 20 ms ID timeout.
        /// </summary>
        protected virtual void WaitShakeHandACK_Handler(byte data)
        {
            if (data != 0x78)
            {
                return;
            }
            MainTimer.Stop();
            TxFlush();
            StartTime = DateTime.Now;
            CurrentState = WaitID;
        }
        
        /// <summary>
        /// 接收ID的一个字节处理, 判断是否接收ID完毕
        /// </summary>
        /// <param name="data">待处理的字节</param>
        /// <returns>是否接收ID完毕</returns>
        protected bool WaitID_Receive(byte data)
        {
            // Once the expected count is reached, the ID timeout is stopped, so neither an ID
            // request nor an error follows.
            RxBuffer[RxCounter++] = data;
            if (RxCounter != _ReceiveID_Bytes)
            {
                return false;
            }
            MainTimer.Stop();
            return true;
        }

        /// <summary>
        /// 是否成功解析一个接收到的ID
        /// </summary>
        /// <returns>是否成功接收到的ID</returns>
        protected bool WaitID_Resolve()
        {
            // A null result, for a reply that cannot be parsed, ends the session with an ID error.
            ID = ChipID_Resolve(RxBuffer);
            if (ID == null)
            {
                OnError(ProtocolReport.CheckError, info_IDError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 解析出ID后, 报告ID并检查ID是否匹配
        /// </summary>
        /// <returns>解析出的ID是否匹配</returns>
        protected bool WaitID_ReportCheck()
        {
            var sb = new StringBuilder();
            // The JEDEC ID is printed as six hex digits; for example, 0x1234 shows as 0x001234.
            sb.Append(string.Format("{0}0x{1:X6}\r\n", info_FlashID, ID.JedecID));
            sb.Append(string.Format("{0}{1}\r\n", info_Capacity, ID.Capacity.ToString()));
            sb.Append(info_PartNumber + ID.PartNumber);
            // For ChipIDNew, a trailing NUL left by the part number becomes a space, and the
            // hardware version is appended only when its first character is not NUL.
            if (ID is ChipIDNew)
            {
                // 除去末尾0
                int end = sb.Length - 1;
                if (sb[end] == 0)
                {
                    sb[end] = ' ';
                }
                string hardver = (ID as ChipIDNew).HardVer;
                if (hardver[0] != 0)
                {
                    sb.Append(string.Format(", {0}", hardver));
                }
            }
            OnReport(ProtocolReport.ID, sb.ToString());
            // ChipID_Check returns null for an acceptable chip, and otherwise the text reported as
            // the error.
            string checkResult = ChipID_Check(ID);
            if (checkResult != null)
            {
                OnError(ProtocolReport.CheckError, checkResult);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 解析出ID后, 判断软件是否预置了芯片运行参数, 如有则发送并等待运行参数ACK, 否则进入启动NACK
        /// </summary>
        protected void WaitID_ToSetParaOrStart()
        {
            // The state switches before the bytes go out, so any reply reaches the new handler
            // with its timeout already running.
            if (Para != null) // if special PowerPara Set, send it
            {
                CurrentState = WaitSetParaACK;
                SendBytesReq(Para.Stream);
            }
            else // if not, send start boot cmd
            {
                CurrentState = WaitStartACK;
                SendBytesReq(ProtocolBase.StartPkt);
            }
        }

        /// <summary>
        /// 以上函数组合, 组建接收到ID的回调处理
        /// </summary>
        /// <param name="data">新接收的数据</param>
        protected virtual void WaitID_Handler(byte data)
        {
            if (!WaitID_Receive(data))
            {
                return;
            }
            if (!WaitID_Resolve())
            {
                return;
            }
            if (!WaitID_ReportCheck())
            {
                return;
            }
            // Packets are built from the capacity the chip reported. Progress then counts packets,
            // and both cursors start at the first one.
            PacketList = DoPack(ID.Capacity);
            OnProgressSet(PacketList.Count);
            OnProgress(0);
            MainNode = PacketList.First;
            BurnNode = PacketList.First;
            WaitID_ToSetParaOrStart();
        }
        #endregion
        
        protected virtual void WaitSetParaACK_Handler(byte data)
        {
            // The first byte is ACK (0x78) or NACK (0x87); any other byte is ignored and the
            // timeout keeps running. After a NACK, the next byte is the error code.
            if (RxCounter == 0)
            {
                if (data == 0x78)
                {
                    MainTimer.Stop();
                    CurrentState = WaitPowerOnACK;
                    SendBytesReq(ProtocolBase.PowerOnPkt);
                    return;
                }
                else if (data == 0x87)
                {
                    RxCounter = 1;
                    return;
                }
            }
            else
            {
                // Only InvalidPara leads to a resend of Para.Stream. The counter check passes at 0
                // through 3, so four resends go out and the fifth NACK fails.
                var error = (BootError)data;
                if (error != BootError.InvalidPara)
                {
                    OnError(ProtocolReport.NACK, string.Format("WaitSetParaACK, {0}", error.ToString()));
                    return;
                }
                if (TxRetryCounter > TxRetryThreshold)
                {
                    OnError(ProtocolReport.CommError, "WaitSetParaACK, Reach retry threshold");
                    return;
                }
                SendBytesReq(Para.Stream);
                ResetTimeout(WaitSetParaACK);
                RxCounter = 0;
                ++TxRetryCounter;
                return;
            }
        }

        /// <summary>
        /// The first ACK triggers ChangeBaudrate and the second moves on to the start command;
        /// bytes that ACKFilter rejects are not counted.
        /// </summary>
        protected virtual void WaitPowerOnACK_Handler(byte data)
        {
            if (!ACKFilter(data))
            {
                return;
            }
            RxCounter++;
            if (RxCounter == 1)
            {
                ChangeBaudrate();
            }
            else
            {
                MainTimer.Stop();
                CurrentState = WaitStartACK;
                SendBytesReq(ProtocolBase.StartPkt);
            }
        }
        
        /// <summary>
        /// On ACK the first packet is sent and its burn timer armed; the state change then starts
        /// the reply timeout.
        /// </summary>
        protected virtual void WaitStartACK_Handler(byte data)
        {
            if (!ACKFilter(data))
            {
                return;
            }
            MainTimer.Stop();
            SendCurrentPkt();
            ResetBurnTimeout();
            CurrentState = WaitTxACK;
        }
        
        /// <summary>
        /// Runs when the chip reports a packet done and returns true once nothing remains, which
        /// the caller answers with the stop command. In half duplex the next packet is sent only
        /// now. In full duplex, sending has already run ahead on ACKs, so this only resumes a send
        /// stalled by RAMFull and re-arms the burn timer for the next outstanding packet.
        /// </summary>
        protected bool PacketDone_Proc()
        {
            BurnTimer.Stop();
            OnProgress(++BurnPacketCounter);
            if (HalfDuplex)
            {
                NextPacket(ref BurnNode);
                return SendNextPacket_Proc();
            }
            else
            {
                if (WaitRAMFull)
                {
                    // The RAMFull NACK zeroed the counter, so with a threshold of 1 the first
                    // completion resends the stalled packet.
                    if (++TxRetryCounter >= WaitRamFullThreshold)
                    {
                        TxRetryCounter = 0;
                        WaitRAMFull = false;
                        SendCurrentPkt();
                        ResetTimeout(WaitTxACK);
                    }
                }
                if (NextPacket(ref BurnNode))
                {
                    ResetBurnTimeout();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when no NACK is pending, so the caller treats the byte as an ordinary
        /// reply; otherwise it consumes the byte as the NACK's error code.
        /// </summary>
        protected bool NACKCheck(byte data)
        {
            if (RxCounter == 0)
            {
                return false;
            }
            RxCounter = 0;
            var error = (BootError)data;
            // RAMFull pauses sending with no reply timeout; PacketDone_Proc resends the current
            // packet once a burn completes.
            if (error == BootError.RAMFull)
            {
                MainTimer.Stop();
                WaitRAMFull = true;
                TxRetryCounter = 0;
            }
            else if (error == BootError.CRC)
            {
                // CRC errors share the counter with timeout retries since the last ACK. Counts 1
                // and 2 resend, and the third fails.
                if (++TxRetryCounter < TxRetryThreshold)
                {
                    SendCurrentPkt();
                    ResetTimeout(WaitTxACK);
                }
                else
                {
                    OnError(ProtocolReport.CommError,
                        string.Format(info_TxRetryError, MainNode.Value.Addr));
                }
            }
            else
            {
                // Codes above 0x09 are reported as UnknownError.
                if ((byte)error > 0x09)
                {
                    error = BootError.UnknownError;
                }
                OnError(ProtocolReport.NACK,
                    string.Format("NACK:{0}", error.ToString()));
            }
            return true;
        }
        
        /// <summary>
        /// An ACK accepts the packet, a NACK is followed by an error code, and 0xA5 runs
        /// PacketDone_Proc; all other bytes are ignored.
        /// </summary>
        protected virtual void WaitTxACK_Handler(byte data)
        {
            if (NACKCheck(data))
            {
                return;
            }
            switch (data)
            {
                case 0x78:
                    MainTimer.Stop();
                    TxRetryCounter = 0;

                    // Half duplex waits for this packet to complete before sending more. Full
                    // duplex sends the next packet at once and drops SendNextPacket_Proc's result,
                    // because completions detect the end.
                    if (HalfDuplex)
                    {
                        ResetBurnTimeout();
                    }
                    else
                    {
                        SendNextPacket_Proc();
                    }
                    break;
                case 0x87:
                    MainTimer.Stop();
                    RxCounter = 1;
                    break;
                case 0xA5:
                    {
                        if (PacketDone_Proc())
                        {
                            CurrentState = WaitStopACK;
                            SendBytesReq(ProtocolBase.StopPkt);
                        }
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Without RstOnFinish, the session ends on the stop ACK; otherwise a reset command goes
        /// out, and its ACK finishes the session.
        /// </summary>
        protected virtual void CheckResetOnFinish()
        {
            if (!RstOnFinish)
            {
                OnProtocolFinish();
                return;
            }
            CurrentState = WaitResetACK;
            SendBytesReq(ProtocolBase.SystemResetPkt);
        }

        protected virtual void WaitStopACK_Handler(byte data)
        {
            if (!ACKFilter(data))
            {
                return;
            }
            MainTimer.Stop();
            CheckResetOnFinish();
        }

        protected virtual void WaitResetACK_Handler(byte data)
        {
            if (!ACKFilter(data))
            {
                return;
            }
            MainTimer.Stop();
            OnReport(ProtocolReport.Info, info_ResetDone);
            OnProtocolFinish();
        }

        /// <summary>
        /// A null MainNode ends the session with a communication error whose text is this object's
        /// ToString().
        /// </summary>
        protected void SendCurrentPkt()
        {
            if (MainNode == null)
            {
                OnError(ProtocolReport.CommError, ToString());
                return;
            }
            SendBytesReq(MainNode.Value.Stream);
        }

        /// <summary>
        /// Advances the cursor. Returns false for a null cursor and when stepping past the last
        /// packet; the cursor is then null, so later calls stay false.
        /// </summary>
        protected static bool NextPacket(ref LinkedListNode<Packet> node)
        {
            if (node == null)
            {
                return false;
            }
            node = node.Next;
            return node != null;
        }
        
        /// <summary>
        /// Returns false when another packet was sent and its reply timeout armed, and true after
        /// reporting that every packet has been sent.
        /// </summary>
        protected virtual bool SendNextPacket_Proc()
        {
            if (NextPacket(ref MainNode))
            {
                SendCurrentPkt();
                ResetTimeout(WaitTxACK);
                return false;
            }
            OnReport(ProtocolReport.Info, info_SendDone);
            return true;
        }

        /// <summary>
        /// Returns true only for ACK. A NACK sets RxCounter to -1, so the next other byte is read
        /// as its error code and ends the session; other bytes are ignored while no NACK is
        /// pending.
        /// </summary>
        protected bool ACKFilter(byte data)
        {
            if (data == 0x78)
            {
                return true;
            }
            else if (data == 0x87)
            {
                RxCounter = -1;
            }
            else
            {
                // 此种case时, 需要立即abort;
                if (RxCounter == -1)
                {
                    BootError error = (BootError)data;
                    OnError(ProtocolReport.NACK,
                        string.Format("NACK:{0}", error.ToString()));
                }
            }
            return false;
        }
    }
}
