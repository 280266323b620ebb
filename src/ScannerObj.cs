/*
 * An abstract base class for laser scanner card drivers. Subclasses implement the device
 * operations: open and close, list building and execution, jumps and marks, encoder-based marking
 * on the fly, laser timing, wobbel and triggers. The base class keeps the shared configuration in
 * protected fields and adds a few concrete helpers. Initialize stores the device number, calls the
 * subclass Open, and on an accepted code copies the scale, head and encoder settings from the
 * config. The open flag and the command positions are read and written under a lock on the
 * instance. WaitForListTaskCompleted polls the subclass GetBusyStatus until the card is idle, a
 * timeout passes or the sequence is stopped.
 */
using System;
using Aurora.Api;

namespace AuroraLaserScanner
{
    public abstract class ScannerObj
    {
        /// <summary>
        /// Has the same value that Initialize returns on success, so callers can compare that
        /// result against it.
        /// </summary>
        public const int NO_ERROR = 0;

        public const uint PORT_COUNT = 5u;

        /// <summary>
        /// Logger with the category "Scanner", used by WaitForListTaskCompleted to log a timeout as
        /// an error and a forced stop as information.
        /// </summary>
        protected Logger logger = new Logger("Scanner");

        /// <summary>
        /// Both factors start at 1.0, so coordinates stay unscaled until Initialize succeeds or
        /// SetXYScaleFactor is called.
        /// </summary>
        protected double m_ScaleXYFactor = 1.0;

        protected double m_ScaleZFactor = 1.0;

        /// <summary>
        /// Stays 0 until Initialize sets it, just before calling Open.
        /// </summary>
        protected uint m_deviceNo;

        /// <summary>
        /// Both head numbers default to 1, so the primary and second head fields name the same head
        /// unless the config gives other values.
        /// </summary>
        protected uint m_PrimaryHeadNo = 1u;

        protected uint m_SecondHeadNo = 1u;

        /// <summary>
        /// The encoder mode and the three resolutions keep these defaults until SetConfigParameter
        /// overwrites them.
        /// </summary>
        protected bool m_UseEncoderFeedbackMode = false;

        protected double m_MarkingOnTheFlyEncoderResolutionX = 1.0;

        protected double m_MarkingOnTheFlyEncoderResolutionY = 1.0;

        protected double m_MarkingOnTheFlyEncoderResolutionRotate = 1.0;

        /// <summary>
        /// Nothing in this class sets the flag except the IsOpenUnit setter, and Initialize does
        /// not touch it.
        /// </summary>
        private bool isOpenUnit = false;

        private double m_commandPosX = 0.0;

        private double m_commandPosY = 0.0;

        private double m_commandPosZ = 0.0;

        /// <summary>
        /// Each get and set locks this instance, so the lock is shared with any other code that
        /// locks the same object. A read followed by a write from a caller is still two separate
        /// lock regions, so it is not atomic.
        /// </summary>
        public bool IsOpenUnit
        {
            get
            {
                lock (this)
                {
                    return isOpenUnit;
                }
            }
            set
            {
                lock (this)
                {
                    isOpenUnit = value;
                }
            }
        }

        /// <summary>
        /// Each axis locks on its own, so reading X, Y and Z one after another can mix values from
        /// before and after another thread's update.
        /// </summary>
        public double CommandPosX
        {
            get
            {
                lock (this)
                {
                    return m_commandPosX;
                }
            }
            set
            {
                lock (this)
                {
                    m_commandPosX = value;
                }
            }
        }

        public double CommandPosY
        {
            get
            {
                lock (this)
                {
                    return m_commandPosY;
                }
            }
            set
            {
                lock (this)
                {
                    m_commandPosY = value;
                }
            }
        }

        public double CommandPosZ
        {
            get
            {
                lock (this)
                {
                    return m_commandPosZ;
                }
            }
            set
            {
                lock (this)
                {
                    m_commandPosZ = value;
                }
            }
        }

        /// <summary>
        /// Copies the Z factor as well as the XY factor. A null config throws
        /// NullReferenceException before either field changes.
        /// </summary>
        public void SetXYScaleFactor(ScannerConfig config)
        {
            m_ScaleXYFactor = config.ScaleXYFactor;
            m_ScaleZFactor = config.ScaleZFactor;
        }

        /// <summary>
        /// Copies only the head numbers and the encoder settings, not the scale factors or
        /// ScannerId. Calling it on its own therefore refreshes these values without changing the
        /// device number or reopening the card.
        /// </summary>
        public void SetConfigParameter(ScannerConfig config)
        {
            m_PrimaryHeadNo = config.PrimaryHeadNo;
            m_SecondHeadNo = config.SecondHeadNo;
            m_UseEncoderFeedbackMode = config.UseEncoderFeedbackMode;
            m_MarkingOnTheFlyEncoderResolutionX = config.MarkingOnTheFlyEncoderResolutionX;
            m_MarkingOnTheFlyEncoderResolutionY = config.MarkingOnTheFlyEncoderResolutionY;
            m_MarkingOnTheFlyEncoderResolutionRotate = config.MarkingOnTheFlyEncoderResolutionRotate;
        }

        /// <summary>
        /// Takes the device number from the config before Open, so the subclass Open can address
        /// the right card. An Open code other than 0 or 2, the two codes Open accepts, is returned
        /// before anything else is set. Scale factors and head and encoder settings are copied
        /// only after Open is called.
        /// </summary>
        public virtual int Initialize(ScannerConfig config)
        {
            // A negative ScannerId would become a large unsigned device number.
            m_deviceNo = (uint)config.ScannerId;
            // When Open returns 2, the settings are copied and the method still returns 0, so
            // callers cannot tell 2 from 0. When Open returns 5, the method returns 5 with
            // m_deviceNo already changed. Codes above int.MaxValue come back negative after the
            // int cast.
            uint code = Open();
            if (code != 0 && code != 2)
            {
                return (int)code;
            }
            SetXYScaleFactor(config);
            SetConfigParameter(config);
            return 0;
        }

        /// <summary>
        /// Initialize accepts the codes 0 and 2 from Open as success and passes any other code back
        /// to its caller.
        /// </summary>
        public abstract uint Open();

        public abstract void Close();

        public abstract uint LoadProgramFile(string fileName);

        public abstract uint LoadCorrectionFile(string fileName, uint correctionNo, bool use3DMode);

        public abstract void JumpAbs(double x, double y, eFunctionType type = eFunctionType.COMMAND);

        public abstract void JumpAbs3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND);

        public abstract void JumpRel(double x, double y, eFunctionType type = eFunctionType.COMMAND);

        public abstract void JumpRel3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND);

        public abstract void JumpAbsZ(double z, eFunctionType type = eFunctionType.COMMAND);

        public abstract void JumpRelZ(double z, eFunctionType type = eFunctionType.COMMAND);

        public abstract void MarkAbs(double x, double y);

        public abstract void ArcAbs(double x, double y, double angle);

        public abstract void ArcRel(double x, double y, double angle);

        public abstract void MarkRel(double x, double y);

        public abstract void GetXYPos(out double x, out double y);

        public abstract void GetZPos(out double z);

        public abstract void GetEncoder(out double encoderX, out double encoderY, bool rotateMode = false);

        public abstract uint GetMarkingInfo();

        public abstract uint GetStartStopInfo();

        public abstract void StoreEncoder(uint pos);

        public abstract void ReadEncoder(out double encoder0_0, out double encoder1_0, out double encoder0_1, out double encoder1_1, bool rotateMode = false);

        public abstract void WaitForEncoderX(double position);

        public abstract void WaitForEncoderY(double position);

        public abstract void WaitForEncoderRotateX(double angle);

        public abstract void WaitForEncoderRotateY(double angle);

        public abstract void WaitForEncoderRotateXMode(double angle, eEncoderWaitThroughMode mode);

        public abstract void WaitForEncoderRotateYMode(double angle, eEncoderWaitThroughMode mode);

        public abstract void WaitForEncoderXMode(double position, eEncoderWaitThroughMode mode);

        public abstract void WaitForEncoderYMode(double position, eEncoderWaitThroughMode mode);

        public abstract void WaitForEncoderMode(double position, uint encoderNo, eEncoderWaitThroughMode mode);

        public abstract void WaitForEncoderRange(double minX, double maxX, double minY, double maxY);

        public abstract void WaitForEncoderRotateRange(double minRotateX, double maxRotateX, double minRotateY, double maxRotateY);

        public abstract void SetFlyX(double encoderResolution = 0.0);

        public abstract void SetFlyY(double encoderResolution = 0.0);

        public abstract void SetFlyRotate(double encoderResolution);

        public abstract void SetFlyRotatePos(double encoderResolution);

        public abstract void SetRotateCenter(double posX, double posY, eFunctionType type = eFunctionType.COMMAND);

        public abstract void ActivateFlyXY(double encoderResolutionX, double encoderResolutionY);

        public abstract void ActivateFly1Axis(int axis, int mode, double scale, int offset);

        public abstract void Fly_Return(double posX, double posY);

        public abstract void ParkPosition(double posX, double posY, eParkType type = eParkType.VirtualImage);

        public abstract void ParkReturn(double posX, double posY, eParkType type = eParkType.VirtualImage);

        public abstract void InitFly2D(int offsetX = 0, int offsetY = 0);

        public abstract void SimulateEncoder(uint EncoderNo);

        public abstract void SetControlMode(uint mode);

        public abstract void SetLaesrDelay(int laserOnDelay, uint laserOffDelay);

        public abstract void SetScannerDelay(uint jumpDelay, uint markDelay, uint arcDelay);

        public abstract void SetJumpSpeedCtrl(double speed);

        public abstract void SetJumpSpeed(double speed);

        public abstract void SetMarkSpeed(double speed);

        public abstract void SetStartList(eListNo no);

        public abstract uint LoadList(eListNo no);

        public abstract void SetEndList();

        public abstract void ExecuteList(eListNo no);

        public abstract void StartLoop();

        public abstract void QuitLoop();

        public abstract void AutoChange();

        /// <summary>
        /// WaitForListTaskCompleted loops while this returns true. If it never returns false, that
        /// wait ends only by timeout or by a stopped context.
        /// </summary>
        public abstract bool GetBusyStatus();

        public abstract void SelectCorrectionTable(int no);

        public abstract void StopExecution();

        public abstract uint GetRTCVersion();

        public abstract uint GetDLLVersion();

        public abstract void SetLaserTiming(uint halfPeriod, double laser1PulseWidth, double laser2PulseWidth);

        public abstract void SetLaserPulse(uint period, uint laserPulseLength);

        public abstract void SetLaserPulseCtrl(uint periodHz, uint laserPulseLength);

        public abstract void SetStandby(uint periodHz, uint laserPulseWidthUs);

        public abstract void SetLaserMode(eLaserMode mode);

        public abstract void SetLaserControl(uint mode);

        public abstract void SetFirstPulseKiller(uint width);

        public abstract void LaserSignalOn();

        public abstract void LaserSignalOff();

        public abstract void LaserOnList(double interval);

        public abstract void SetAngle(double angle, uint atOnce = 1u, eFunctionType type = eFunctionType.COMMAND);

        public abstract void SetOffset(double offsetX, double offsetY, uint atOnce = 1u, eFunctionType type = eFunctionType.COMMAND);

        public abstract void DisableLaser();

        public abstract void EnableLaser();

        public abstract void WriteDA(uint portNo, float value, eFunctionType type = eFunctionType.COMMAND);

        public abstract void SetVectorControl(uint portNo, uint value);

        public abstract void ParaMarkAbs(double x, double y, float powerValue);

        public abstract void ParaMarkRel(double x, double y, float powerValue);

        public abstract void ParaJumpAbs(double x, double y, float powerValue);

        public abstract void ParaJumpRel(double x, double y, float powerValue);

        public abstract void ParaLaserOnPulsesList(double period, uint pulses, float powerValue);

        public abstract void StopTrigger();

        public abstract void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2);

        public abstract void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2, eRecordSignal signal3, eRecordSignal signal4);

        public abstract void Measurement_status(out uint busy, out uint pos);

        public abstract uint ReadStatus();

        public abstract void GetWaveForm(uint channel, uint number, out int[] data);

        public abstract void SetWobbelMode(bool wobbelEnable, double transversal, double longitudinal, double frequency, int mode);

        public abstract void SetWobbelDirection(int dX, int dY);

        public abstract void SetWobbelVector(double transversal, double longitudinal, uint period, float power);

        public abstract void ConfigLaserSignal(eLaserSignal pin2, eLaserSignal pin1, eLaserSignal pin9);

        public abstract void LongDelay(uint delay);

        public abstract void SetEthernetConfigLinkLoss(eEthConfigLinkLossMode mode);

        public abstract int CheckEthernetConnection(out uint errorCode);

        public abstract void SetLaserPinOutList(uint pins);

        public abstract void SetLaserPinOut(uint pins);

        public abstract void SetPortDefault(uint port, uint value);

        public abstract uint GetLastError();

        public abstract void SaveAndRestartTimer();

        public abstract double GetTime();

        public abstract void SetConfigList(uint mem1, uint mem2);

        public abstract uint GetListSpace();

        /// <summary>
        /// In the do-while loop, the timeout and stop checks run once before GetBusyStatus is first
        /// called, and the busy status is then queried after each pass. The loop polls without
        /// sleeping, so it keeps a thread busy for the whole wait. It returns nothing, so a caller
        /// cannot tell a timeout or a stop from a normal finish except through the log.
        /// </summary>
        public void WaitForListTaskCompleted(int timeOut, SequenceContext context = null)
        {
            // Elapsed time is measured against the wall clock with DateTime.Now, so a system clock
            // change during the wait lengthens or shortens the real timeout.
            DateTime now = DateTime.Now;
            TimeSpan timeSpan;
            do
            {
                timeSpan = DateTime.Now.Subtract(now);
                // timeOut is in seconds. For example, a timeOut of 5 gives 5000 ms, and the loop
                // leaves once more than 5000 ms have elapsed. A timeOut of 0 or less ends the wait
                // on the first pass after any time has passed. timeOut * 1000 is computed in int,
                // so it wraps for values above int.MaxValue / 1000.
                if (timeOut * 1000 < timeSpan.TotalMilliseconds)
                {
                    logger.E("ERR_SCANNER_TIMEOUT_FOR_LIST_CMP", "WaitForListTaskCompleted");
                    break;
                }
                // This check comes after the timeout check, so when the timeout has passed and the
                // context is also stopped, only the timeout error is logged. With a null context,
                // only idle or timeout can end the wait.
                if (context != null && context.Stopped)
                {
                    logger.I("SCANNER_WAIT_LIST_COMPLETE_FORCED_EXIT", "WaitForListTaskCompleted");
                    break;
                }
            }
            while (GetBusyStatus());
        }
    }
}
