/*
 * Keeps all simulated motion in the inherited CommandPosX, CommandPosY and CommandPosZ. The
 * absolute and relative jumps are the only methods that write X and Y. Marks, arcs, parameter
 * moves and Fly_Return all forward to them, so every kind of move leaves the same command
 * position. Position reads return those fields, so a read right after a move gives its target.
 * Open and Close only toggle IsOpenUnit, and the list size given to SetConfigList is the only
 * other state kept.
 */
namespace AuroraLaserScanner
{
    /// <summary>
    /// Simulated card, used in simulation mode and for an unknown card type. Moves update the
    /// command position as the card classes do, readings with no card behind them report 0, and
    /// every other command does nothing.
    /// </summary>
    internal class ScannerSimul : ScannerObj
    {
        /// <summary>
        /// Stays 0 until SetConfigList is called, and only the first memory size is stored.
        /// </summary>
        private uint m_listSpace = 0;

        /// <summary>
        /// Always succeeds, since there is no card to find, and marks the unit open for the base
        /// class.
        /// </summary>
        public override uint Open()
        {
            IsOpenUnit = true;
            return 0;
        }

        public override void Close()
        {
            IsOpenUnit = false;
        }

        /// <summary>
        /// The file name is neither read nor checked, so a missing program file still gives 0.
        /// </summary>
        public override uint LoadProgramFile(string fileName)
        {
            return 0;
        }

        /// <summary>
        /// Succeeds for any name, number or 3D flag, and loads no table.
        /// </summary>
        public override uint LoadCorrectionFile(string fileName, uint correctionNo, bool use3DMode)
        {
            return 0;
        }

        /// <summary>
        /// The function type is ignored, so COMMAND and LIST both move the command position at once
        /// and nothing is queued for a later ExecuteList.
        /// </summary>
        public override void JumpAbs(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX = x;
            CommandPosY = y;
        }

        /// <summary>
        /// The 2D jump sets X and Y before Z is written. The type is not passed on, which is
        /// harmless because JumpAbs ignores it.
        /// </summary>
        public override void JumpAbs3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {
            JumpAbs(x, y);
            CommandPosZ = z;
        }

        /// <summary>
        /// Adds to the current command position. For example, from (5,5) a jump by (2,-1) ends at
        /// (7,4).
        /// </summary>
        public override void JumpRel(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX += x;
            CommandPosY += y;
        }

        /// <summary>
        /// Adds the offsets to the current X, Y and Z, in the same way as the 2D relative jump.
        /// </summary>
        public override void JumpRel3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {
            JumpRel(x, y);
            CommandPosZ += z;
        }

        public override void JumpAbsZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ = z;
        }

        public override void JumpRelZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ += z;
        }

        /// <summary>
        /// A mark is treated exactly like a jump, because no laser state is simulated.
        /// </summary>
        public override void MarkAbs(double x, double y)
        {
            JumpAbs(x, y);
        }

        public override void MarkRel(double x, double y)
        {
            JumpRel(x, y);
        }

        /// <summary>
        /// The angle is ignored and the position simply becomes the given point, so no arc path is
        /// traced.
        /// </summary>
        public override void ArcAbs(double x, double y, double angle)
        {
            JumpAbs(x, y);
        }

        public override void ArcRel(double x, double y, double angle)
        {
            JumpRel(x, y);
        }

        /// <summary>
        /// The power value is dropped, and only the end point matters.
        /// </summary>
        public override void ParaMarkAbs(double x, double y, float powerValue)
        {
            JumpAbs(x, y);
        }

        public override void ParaMarkRel(double x, double y, float powerValue)
        {
            JumpRel(x, y);
        }

        public override void ParaJumpAbs(double x, double y, float powerValue)
        {
            JumpAbs(x, y);
        }

        public override void ParaJumpRel(double x, double y, float powerValue)
        {
            JumpRel(x, y);
        }

        /// <summary>
        /// Returns to the given point as an absolute jump.
        /// </summary>
        public override void Fly_Return(double posX, double posY)
        {
            JumpAbs(posX, posY);
        }

        /// <summary>
        /// Reports the command position rather than a measured one. After the example's square,
        /// this gives (5,5), the same as GetCommandPosX and GetCommandPosY.
        /// </summary>
        public override void GetXYPos(out double x, out double y)
        {
            x = CommandPosX;
            y = CommandPosY;
        }

        public override void GetZPos(out double z)
        {
            z = CommandPosZ;
        }

        /// <summary>
        /// With no encoder behind it, both counts are 0 whatever rotateMode says.
        /// </summary>
        public override void GetEncoder(out double encoderX, out double encoderY, bool rotateMode = false)
        {
            encoderX = encoderY = 0;
        }

        public override uint GetMarkingInfo()
        {
            return 0;
        }

        public override uint GetStartStopInfo()
        {
            return 0;
        }

        public override uint LoadList(eListNo no)
        {
            return 0;
        }

        /// <summary>
        /// Never busy, so any loop that waits for the card to go idle ends on its first check.
        /// </summary>
        public override bool GetBusyStatus()
        {
            return false;
        }

        public override uint GetRTCVersion()
        {
            return 0;
        }

        public override uint GetDLLVersion()
        {
            return 0;
        }

        public override void Measurement_status(out uint busy, out uint pos)
        {
            busy = pos = 0;
        }

        public override uint ReadStatus()
        {
            return 0;
        }

        /// <summary>
        /// Returns a zero-filled array of the requested length, whatever the channel. A count of 0
        /// gives an empty array.
        /// </summary>
        public override void GetWaveForm(uint channel, uint number, out int[] data)
        {
            data = new int[number];
        }

        public override int CheckEthernetConnection(out uint errorCode)
        {
            errorCode = 0;
            return 0;
        }

        public override uint GetLastError()
        {
            return 0;
        }

        /// <summary>
        /// Always 0, so any elapsed time worked out from two readings is 0.
        /// </summary>
        public override double GetTime()
        {
            return 0;
        }

        /// <summary>
        /// Keeps mem1 as the list space and discards mem2.
        /// </summary>
        public override void SetConfigList(uint mem1, uint mem2)
        {
            m_listSpace = mem1;
        }

        /// <summary>
        /// Returns the stored mem1 unchanged, however many commands have been written since.
        /// </summary>
        public override uint GetListSpace()
        {
            return m_listSpace;
        }

        public override void ReadEncoder(out double encoder0_0, out double encoder1_0, out double encoder0_1, out double encoder1_1, bool rotateMode = false)
        {
            encoder0_0 = encoder1_0 = encoder0_1 = encoder1_1 = 0;
        }

        public override void StoreEncoder(uint pos)
        {
        }

        /// <summary>
        /// Returns at once. None of the encoder waits below block, because there is no encoder to
        /// reach a position.
        /// </summary>
        public override void WaitForEncoderX(double position)
        {
        }

        public override void WaitForEncoderY(double position)
        {
        }

        public override void WaitForEncoderRotateX(double angle)
        {
        }

        public override void WaitForEncoderRotateY(double angle)
        {
        }

        public override void WaitForEncoderRotateXMode(double angle, eEncoderWaitThroughMode mode)
        {
        }

        public override void WaitForEncoderRotateYMode(double angle, eEncoderWaitThroughMode mode)
        {
        }

        public override void WaitForEncoderXMode(double position, eEncoderWaitThroughMode mode)
        {
        }

        public override void WaitForEncoderYMode(double position, eEncoderWaitThroughMode mode)
        {
        }

        public override void WaitForEncoderMode(double position, uint encoderNo, eEncoderWaitThroughMode mode)
        {
        }

        public override void WaitForEncoderRange(double minX, double maxX, double minY, double maxY)
        {
        }

        public override void WaitForEncoderRotateRange(double minRotateX, double maxRotateX, double minRotateY, double maxRotateY)
        {
        }

        /// <summary>
        /// The fly settings do nothing, so the command position is never corrected for motion.
        /// </summary>
        public override void SetFlyX(double encoderResolution = 0.0)
        {
        }

        public override void SetFlyY(double encoderResolution = 0.0)
        {
        }

        public override void SetFlyRotate(double encoderResolution)
        {
        }

        public override void SetFlyRotatePos(double encoderResolution)
        {
        }

        public override void SetRotateCenter(double posX, double posY, eFunctionType type = eFunctionType.COMMAND)
        {
        }

        public override void ActivateFlyXY(double encoderResolutionX, double encoderResolutionY)
        {
        }

        public override void ActivateFly1Axis(int axis, int mode, double scale, int offset)
        {
        }

        /// <summary>
        /// Parking and returning leave the command position unchanged.
        /// </summary>
        public override void ParkPosition(double posX, double posY, eParkType type = eParkType.VirtualImage)
        {
        }

        public override void ParkReturn(double posX, double posY, eParkType type = eParkType.VirtualImage)
        {
        }

        public override void InitFly2D(int offsetX = 0, int offsetY = 0)
        {
        }

        public override void SimulateEncoder(uint EncoderNo)
        {
        }

        public override void SetControlMode(uint mode)
        {
        }

        public override void SetLaesrDelay(int laserOnDelay, uint laserOffDelay)
        {
        }

        public override void SetScannerDelay(uint jumpDelay, uint markDelay, uint arcDelay)
        {
        }

        public override void SetJumpSpeedCtrl(double speed)
        {
        }

        public override void SetJumpSpeed(double speed)
        {
        }

        public override void SetMarkSpeed(double speed)
        {
        }

        /// <summary>
        /// No list is stored. Moves made between SetStartList and ExecuteList have already changed
        /// the position by the time ExecuteList is called.
        /// </summary>
        public override void SetStartList(eListNo no)
        {
        }

        public override void SetEndList()
        {
        }

        public override void ExecuteList(eListNo no)
        {
        }

        public override void StartLoop()
        {
        }

        public override void QuitLoop()
        {
        }

        public override void AutoChange()
        {
        }

        public override void SelectCorrectionTable(int no)
        {
        }

        public override void StopExecution()
        {
        }

        public override void SetLaserTiming(uint halfPeriod, double laser1PulseWidth, double laser2PulseWidth)
        {
        }

        public override void SetLaserPulse(uint period, uint laserPulseLength)
        {
        }

        public override void SetLaserPulseCtrl(uint periodHz, uint laserPulseLength)
        {
        }

        public override void SetStandby(uint periodHz, uint laserPulseWidthUs)
        {
        }

        public override void SetLaserMode(eLaserMode mode)
        {
        }

        public override void SetLaserControl(uint mode)
        {
        }

        public override void SetFirstPulseKiller(uint width)
        {
        }

        public override void LaserSignalOn()
        {
        }

        public override void LaserSignalOff()
        {
        }

        public override void LaserOnList(double interval)
        {
        }

        /// <summary>
        /// Rotation and offset are not applied, so later positions are reported exactly as they
        /// were passed in.
        /// </summary>
        public override void SetAngle(double angle, uint atOnce = 1u, eFunctionType type = eFunctionType.COMMAND)
        {
        }

        public override void SetOffset(double offsetX, double offsetY, uint atOnce = 1u, eFunctionType type = eFunctionType.COMMAND)
        {
        }

        /// <summary>
        /// Enabling, disabling and the laser signal calls have no state to change, and nothing
        /// reads them back.
        /// </summary>
        public override void DisableLaser()
        {
        }

        public override void EnableLaser()
        {
        }

        public override void WriteDA(uint portNo, float value, eFunctionType type = eFunctionType.COMMAND)
        {
        }

        public override void SetVectorControl(uint portNo, uint value)
        {
        }

        public override void ParaLaserOnPulsesList(double period, uint pulses, float powerValue)
        {
        }

        public override void StopTrigger()
        {
        }

        /// <summary>
        /// Nothing is recorded, so Measurement_status keeps reporting 0 positions and GetWaveForm
        /// returns zeros.
        /// </summary>
        public override void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2)
        {
        }

        public override void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2, eRecordSignal signal3, eRecordSignal signal4)
        {
        }

        public override void SetWobbelMode(bool wobbelEnable, double transversal, double longitudinal, double frequency, int mode)
        {
        }

        public override void SetWobbelDirection(int dX, int dY)
        {
        }

        public override void SetWobbelVector(double transversal, double longitudinal, uint period, float power)
        {
        }

        public override void ConfigLaserSignal(eLaserSignal pin2, eLaserSignal pin1, eLaserSignal pin9)
        {
        }

        public override void LongDelay(uint delay)
        {
        }

        public override void SetEthernetConfigLinkLoss(eEthConfigLinkLossMode mode)
        {
        }

        public override void SetLaserPinOutList(uint pins)
        {
        }

        public override void SetLaserPinOut(uint pins)
        {
        }

        public override void SetPortDefault(uint port, uint value)
        {
        }

        /// <summary>
        /// Resets no timer, because GetTime returns 0 regardless.
        /// </summary>
        public override void SaveAndRestartTimer()
        {
        }
    }
}
