/*
 * Implements ScannerObj on top of the RTC6Wrap native calls, addressing most of them to the card
 * numbered m_deviceNo. Open loads the library and selects the card, and Close releases and unloads
 * it. Between them, Initialize stops the card, loads its program and correction files, acquires
 * it, runs the delay, timing and speed settings as LIST1, homes the head and uploads a coordinate
 * transform. Motion methods record the commanded position in user units in CommandPosX/Y/Z and
 * convert it to integer card units with m_ScaleXYFactor or m_ScaleZFactor. Many methods take
 * eFunctionType to choose between an immediate call and a list call. Encoder methods convert
 * between encoder counts and user units using the on-the-fly resolutions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Aurora.Api;


namespace AuroraLaserScanner
{
    /// <summary>
    /// The device number, scale factors, encoder resolutions, head number and CommandPos properties
    /// are inherited members; they are read here but set outside this class.
    /// </summary>
    class ScannerRTC6 : ScannerObj
    {
        private static readonly Aurora.Api.Logger Log = new Aurora.Api.Logger("Scanner");

        /// <summary>
        /// The same array is passed to n_upload_transform in Initialize and to RTC6Wrap.transform
        /// in GetXYPos and GetZPos. No code in this class writes its elements directly. The
        /// MarshalAs size matches the array length.
        /// </summary>
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 528520)]
        private uint[] m_coordinationTransformPtr = new uint[528520];
        /// <summary>
        /// Receive buffer reused by GetWaveForm. It is cleared before each read, and only the
        /// requested prefix is copied out, so callers never hold a reference to it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 1048576)]
        private int[] m_getWaveformPtr = new int[1048576];

        /// <summary>
        /// Returns the init_rtc6_dll code, so a caller can see 2 after a successful open. A nonzero
        /// code other than 2 is fatal only while IsOpenUnit is false. On an already open unit, any
        /// code is ignored and the card is selected again.
        /// </summary>
        public override uint Open()
        {
            uint errCode = 0;
            try
            {
                errCode = RTC6Wrap.init_rtc6_dll();
                if (IsOpenUnit == false && ((errCode != 0) && (errCode != 2)))
                {
                    // The library is freed before the throw, so a failed Open leaves nothing
                    // loaded, and IsOpenUnit stays false so Open can be retried.
                    RTC6Wrap.free_rtc6_dll();
                    // Error handling.
                    throw new Exception(string.Format("ERR_SCANNER_FAIL_TO_OPEN_DLL_FILE;ERROR CODE:{0}", errCode));
                }
                RTC6Wrap.select_rtc(m_deviceNo);
                // IsOpenUnit is set only after init and select_rtc return without throwing, and
                // Close checks this flag before releasing.
                IsOpenUnit = true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return errCode;
        }

        /// <summary>
        /// Does nothing unless Open succeeded. release_rtc runs before free_rtc6_dll, and clearing
        /// IsOpenUnit lets a later Open start again from init_rtc6_dll.
        /// </summary>
        public override void Close()
        {
            if (IsOpenUnit)
            {
                RTC6Wrap.release_rtc(m_deviceNo);
                RTC6Wrap.free_rtc6_dll();
                IsOpenUnit = false;
            }
        }

        /// <summary>
        /// Returns the base result if it is nonzero, -3000000 when the program file or either
        /// correction file fails to load, and ScannerError.OK as int on success. A failed acquire
        /// or a failed transform upload throws instead. The acquire happens after the program file
        /// loads, so a program-file failure returns with the card stopped but not acquired.
        /// </summary>
        public override int Initialize(ScannerConfig config)
        {

            // define variable
            uint errCode = 0;

            // config base
            int retVal = base.Initialize(config);
            // A nonzero base result is returned unchanged before the card is touched, so no stop
            // or file load happens in that case.
            if (retVal != 0)
            {
                return retVal;
            }

            // 스캐너 실행 강제 정지
            RTC6Wrap.n_stop_execution(m_deviceNo);
            Log.D("[RTC6ScannerUnit] 스캐너 실행 강제 정지", "Initialize");

            // Load RTC6 Program File
            errCode = LoadProgramFile(config.ProgramFile);

            // Load failures are logged and reported as -3000000 rather than thrown, unlike the
            // acquire and transform failures further down.
            if (errCode != 0)
            {
                // Error handling.
                Log.E(string.Format("ERR_SCANNER_FAIL_TO_LOAD_PROGRAM_FILE;ERROR CODE:{0},FILE:{1}",
                    errCode, config.ProgramFile), "Initialize");
                return -3000000;
            }
            Log.D("[RTC6ScannerUnit] Program 파일(" + config.ProgramFile + ") 로딩", "Initialize");

            // Acquire RTC6
            errCode = RTC6Wrap.acquire_rtc(m_deviceNo);
            // acquire_rtc signals success by returning the requested device number itself. With
            // m_deviceNo 1, a return of 1 continues and a return of 0 throws.
            if (errCode != m_deviceNo)
            {
                // Error handling.
                throw new Exception(string.Format("ERR_SCANNER_FAIL_TO_ACQUIRE_RTC;ERROR CODE:{0},DEVICE_NO:{1}",
                    errCode, m_deviceNo));
            }

            // Load Correction File
            errCode = LoadCorrectionFile(config.CorrectionFile, 1, config.Use3DMode);

            // Table slot 1 receives CorrectionFile and slot 2 receives LaserCorrectionFile. Both
            // use the same Use3DMode flag, which LoadCorrectionFile turns into mode 3 or 2.
            if (errCode != 0)
            {
                // Error handling.
                Log.E(string.Format("ERR_SCANNER_FAIL_TO_LOAD_CORRECTION_FILE;ERROR CODE:{0},FILE:{1}",
                    errCode, config.CorrectionFile), "Initialize");
                return -3000000;
            }
            Log.D("[RTC6ScannerUnit] Correction 파일(" + config.CorrectionFile + ") 로딩", "Initialize");

            errCode = LoadCorrectionFile(config.LaserCorrectionFile, 2, config.Use3DMode);

            if (errCode != 0)
            {
                // Error handling.
                Log.E(string.Format("ERR_SCANNER_FAIL_TO_LOAD_CORRECTION_FILE;ERROR CODE:{0},FILE:{1}",
                    errCode, config.LaserCorrectionFile), "Initialize");
                return -3000000;
            }
            Log.D("[RTC6ScannerUnit] Correction 파일(" + config.LaserCorrectionFile + ") 로딩", "Initialize");


            // Correction Table 1 선택
            SelectCorrectionTable(1);
            // The SelectCorrectionTable(1) call above passes 1 as the first table argument and 0
            // as the second.
            Log.D("[RTC6ScannerUnit] Correction Table 설정", "Initialize");

            // Set Control Mode
            SetControlMode(config.ControlMode);
            Log.D(string.Format("[RTC6ScannerUnit] Control 모드 설정(Value:{0})", config.ControlMode), "Initialize");

            // Set Lsaer Mode
            SetLaserMode(config.LaserMode);
            Log.D(string.Format("[RTC6ScannerUnit] Laser 모드 설정(Value:{0})", config.LaserMode), "Initialize");

            // Set Lsaer Control
            SetLaserControl(config.LaserControl);
            Log.D(string.Format("[RTC6ScannerUnit] Laser 컨트롤값 설정(Value:{0})", config.LaserControl), "Initialize");

            // Set First Pulse Killer
            SetFirstPulseKiller(config.FirstPulseKiller);
            Log.D(string.Format("[RTC6ScannerUnit] Firse Killer값 설정(Value:{0})", config.FirstPulseKiller), "Initialize");

            // Config Laser Signal
            ConfigLaserSignal(config.LaserSiganlPin2, config.LaserSiganlPin1, config.LaserSiganlPin9);
            Log.D(string.Format("[RTC6ScannerUnit] Laser Signal Pin (Value:{0},{1},{2})", config.LaserSiganlPin2, config.LaserSiganlPin1, config.LaserSiganlPin9), "Initialize");

            // Set EthernetConfigLinkLoss
            SetEthernetConfigLinkLoss(config.EthernetConfigLinkLoss);
            // SetEthernetConfigLinkLoss has an empty body in this class, so this step only writes
            // the log line.
            Log.D(string.Format("[RTC6ScannerUnit] Ehternet 연결 끊김 설정(Value:{0})", config.EthernetConfigLinkLoss), "Initialize");

            // Port값 초기화
            for (uint i = 0; i < PORT_COUNT; i++)
            {
                // Ports are cleared using 0-based indices 0 to PORT_COUNT-1, but the log prints
                // i+1, so port index 0 appears as port 1.
                RTC6Wrap.n_set_port_default(m_deviceNo, i, 0);
                Log.D(string.Format("[RTC6ScannerUnit] {0}번 Port 값 초기화", i + 1), "Initialize");
            }

            // Set List No
            SetStartList(eListNo.LIST1);

            // Set Scanner Delays
            SetScannerDelay(config.JumpDelay, config.MarkDelay, config.PolygonDelay);
            // The logged values are the configured inputs. SetScannerDelay sends each one divided
            // by 10 and rounded, so a JumpDelay of 250 reaches the card as 25.
            Log.D(string.Format("[RTC6ScannerUnit] 스캐너 Delay값 설정(Jump:{0},Mark:{1},Polygon:{2})", config.JumpDelay, config.MarkDelay, config.PolygonDelay), "Initialize");

            // Set Laser Delays
            SetLaesrDelay(config.LaserOnDelay, config.LaserOffDelay);
            Log.D(string.Format("[RTC6ScannerUnit] 레이저 Delay값 설정(On:{0},Off:{1})", config.LaserOnDelay, config.LaserOffDelay), "Initialize");


            // Set Laser Timing
            SetLaserTiming(config.LaserPeriod, config.Laser1PulseWidth, config.Laser1PulseWidth);
            // SetLaserTiming converts the configured period in Hz. With LaserPeriod 20000, the
            // card receives 1600 as the first timing argument.
            Log.D(string.Format("[RTC6ScannerUnit] 레이저 Timing값 설정(Period:{0},Laser1PulseWidth:{1})", config.LaserPeriod, config.Laser1PulseWidth), "Initialize");

            // Set Jump/Mark Speed
            SetJumpSpeed(config.JumpSpeed);
            SetMarkSpeed(config.MarkSpeed);
            // Speeds are multiplied by m_ScaleXYFactor and divided by 1000 before sending, so the
            // logged values are user units, not card units.
            Log.D(string.Format("[RTC6ScannerUnit] 스캐너 속도값 설정(Jump:{0},Mark:{1})", config.JumpSpeed,config.MarkSpeed), "Initialize");

            // SetEndList closes LIST1 and ExecuteList runs it. The spin loop then holds Initialize
            // until n_get_status reports a zero status, so homing and the transform setup start
            // only after the list has finished. The loop does not sleep between polls.
            SetEndList();
            ExecuteList(eListNo.LIST1);
            while (GetBusyStatus()) { }

            // home position
            CommandPosX = 0;
            CommandPosY = 0;
            CommandPosZ = 0;
            // Use 3D Mode를 사용할 경우
            if (config.Use3DMode)
            {
                //scanner z axis home position,2D zScanner's current position value
                RTC6Wrap.n_home_position_xyz(m_deviceNo, (int)CommandPosX, (int)CommandPosY, (int)CommandPosZ);
                // Home is sent from the just-zeroed CommandPos values, so after Initialize the
                // tracked position and the home agree at zero. Only this branch includes Z.
                Log.D("[RTC6ScannerUnit] 스캐너 X,Y,Z축 위치값 원점복귀", "Initialize");
            }
            // Use 3D Mode를 사용하지 않는 경우
            else
            {
                // Go to position 0,0
                RTC6Wrap.n_home_position(m_deviceNo, (int)CommandPosX, (int)CommandPosY);
                // In 2D mode only X and Y are homed, although CommandPosZ was also reset to 0
                // above.
                Log.D("[RTC6ScannerUnit] 스캐너 X,Y,Z축 위치값 원점복귀", "Initialize");
            }

            // Set Ration Center
            if (config.UseMarkingOnTheFly && config.OnTheFlyCoordinate == eOntheFlyCoordinate.Rotate)
            {
                // The rotation center is set only when on-the-fly marking is enabled with rotate
                // coordinates.
                SetRotateCenter(config.MarkingOnTheFlyRotateCenterX, config.MarkingOnTheFlyRotateCenterY, eFunctionType.COMMAND);
            }

            // Set Transtlation (Offset and Rotation angle)
            SetOffset(config.TranslationXOffset, config.TranslationYOffset, 1, eFunctionType.COMMAND);
            // Offset and angle are applied immediately as COMMAND with atOnce 1 to
            // m_PrimaryHeadNo, while the upload below uses config.PrimaryHeadNo.
            SetAngle(config.TranslationAngle, 1, eFunctionType.COMMAND);
            Log.D(string.Format("[RTC6ScannerUnit] 스캐너 좌표 변화값 설정(X,Y,Θ:{0},{1},{2})", config.TranslationXOffset, config.TranslationYOffset, config.TranslationAngle), "Initialize");
            // Waits for the card to go idle again before the transform upload.
            while (GetBusyStatus()) { }

            // Primary Head에 대하여 좌표 변화 적용
            errCode = RTC6Wrap.n_upload_transform(m_deviceNo, config.PrimaryHeadNo, m_coordinationTransformPtr);
            // A nonzero upload result throws; otherwise Initialize finishes with OK.
            if (errCode != 0)
            {
                throw new Exception(string.Format("ERR_SCANNER_FAIL_TO_UPLOAD_TRANSFORM;ERROR CODE:{0}", errCode));
            }
            Log.D("[RTC6ScannerUnit] Upload Transformation  작업 완료", "Initialize");


            return (int)ScannerError.OK;
        }

        /// <summary>
        /// The commanded position is stored in user units before conversion, so GetXYPos without
        /// encoder feedback returns exactly x and y. Convert.ToInt32 rounds half to even and throws
        /// OverflowException outside the int range. With scale 10, x 0.25 gives 2.5 and is sent as
        /// 2.
        /// </summary>
        public override void JumpAbs(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX = x;
            CommandPosY = y;

            double posX = CommandPosX * m_ScaleXYFactor;
            double posY = CommandPosY * m_ScaleXYFactor;
            int scanPosX = Convert.ToInt32(posX);
            int scanPosY = Convert.ToInt32(posY);

            // Type : Command
            if (type == eFunctionType.COMMAND)
            {
                // COMMAND moves immediately with n_goto_xy; any other type adds n_jump_abs to the
                // list being built.
                RTC6Wrap.n_goto_xy(m_deviceNo, scanPosX, scanPosY);
            }
            else
            {
                RTC6Wrap.n_jump_abs(m_deviceNo, scanPosX, scanPosY);
            }

        }

        /// <summary>
        /// Same as JumpAbs, except that Z is converted with m_ScaleZFactor, which is separate from
        /// the XY factor.
        /// </summary>
        public override void JumpAbs3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX = x;
            CommandPosY = y;
            CommandPosZ = z;

            double posX = CommandPosX * m_ScaleXYFactor;
            double posY = CommandPosY * m_ScaleXYFactor;
            double posZ = CommandPosZ * m_ScaleZFactor;
            int scanPosX = Convert.ToInt32(posX);
            int scanPosY = Convert.ToInt32(posY);
            int scanPosZ = Convert.ToInt32(posZ);

            // Type : Command
            if (type == eFunctionType.COMMAND)
            {
                RTC6Wrap.n_goto_xyz(m_deviceNo, scanPosX, scanPosY, scanPosZ);                
            }
            // Type : List
            else
            {
                RTC6Wrap.n_jump_abs_3d(m_deviceNo, scanPosX, scanPosY, scanPosZ);
            }
       
        }

        /// <summary>
        /// The two branches send different things: COMMAND sends the new absolute position, while
        /// the list branch sends only the delta. With CommandPosX 10, x 2 and scale 100, COMMAND
        /// sends 1200 to n_goto_xy and the list branch sends 200 to n_jump_rel. CommandPosX becomes
        /// 12 either way.
        /// </summary>
        public override void JumpRel(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {          
            CommandPosX += x;
            CommandPosY += y;

            int scanPosX;
            int scanPosY;
            // Type : Command
            if (type == eFunctionType.COMMAND)
            {                
                 scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
                 scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
                 RTC6Wrap.n_goto_xy(m_deviceNo, scanPosX, scanPosY);
            }
            // Type : List
            else
            {                
                 scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
                 scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);
                RTC6Wrap.n_jump_rel(m_deviceNo, scanPosX, scanPosY);
            }

        }

        /// <summary>
        /// Same split between absolute and delta as JumpRel, with Z scaled by m_ScaleZFactor.
        /// </summary>
        public override void JumpRel3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {            
            CommandPosX += x;
            CommandPosY += y;
            CommandPosZ += z;

            int scanPosX;
            int scanPosY;
            int scanPosZ;
            // Type : Command
            if (type == eFunctionType.COMMAND)
            {   
                 scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
                 scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
                 scanPosZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);
                 RTC6Wrap.n_goto_xyz(m_deviceNo, scanPosX, scanPosY, scanPosZ);
            }
            // Type : List
            else
            {
                 scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
                 scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);
                 scanPosZ = Convert.ToInt32(z * m_ScaleZFactor);
                RTC6Wrap.n_jump_rel_3d(m_deviceNo, scanPosX, scanPosY, scanPosZ);
            }
        }

        /// <summary>
        /// Has no eFunctionType parameter, so it always calls n_mark_abs.
        /// </summary>
        public override void MarkAbs(double x, double y)
        {
            CommandPosX = x;
            CommandPosY = y;

            int scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            RTC6Wrap.n_mark_abs(m_deviceNo, scanPosX, scanPosY);
        }

        /// <summary>
        /// Only the scaled delta is sent, so the card receives a sum of individually rounded deltas
        /// while CommandPos sums the unrounded values. With scale 10, three moves of 0.25 send 2
        /// each, 6 in total, while CommandPosX grows by 0.75.
        /// </summary>
        public override void MarkRel(double x, double y)
        {
            CommandPosX += x;
            CommandPosY += y;
            int scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);

            RTC6Wrap.n_mark_rel(m_deviceNo, scanPosX, scanPosY);
        }

        /// <summary>
        /// The angle is negated before sending, so a caller's 90 reaches n_arc_abs as -90. ArcRel
        /// does the same.
        /// </summary>
        public override void ArcAbs(double x, double y, double angle)
        {
            CommandPosX = x;
            CommandPosY = y;

            int scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            RTC6Wrap.n_arc_abs(m_deviceNo, scanPosX, scanPosY, angle * -1.0);
        }

        /// <summary>
        /// The tracked position and the card both move by the relative amount.
        /// </summary>
        public override void ArcRel(double x, double y, double angle)
        {
            CommandPosX += x;
            CommandPosY += y;
            int scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);

            RTC6Wrap.n_arc_rel(m_deviceNo, scanPosX, scanPosY, angle * -1.0);
        }

        /// <summary>
        /// Z moves go through the defocus calls rather than a jump: COMMAND uses n_set_defocus and
        /// any other type uses n_set_defocus_list.
        /// </summary>
        public override void JumpAbsZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ = z;
            int scanPosZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

            // Type : Command
            if (type == eFunctionType.COMMAND)
            { 
                RTC6Wrap.n_set_defocus(m_deviceNo, scanPosZ);
            }
            // Type : List
            else
            { 
                RTC6Wrap.n_set_defocus_list(m_deviceNo, scanPosZ);
            }
        }

        /// <summary>
        /// Unlike JumpRel, both branches send the accumulated absolute Z, not the delta. With
        /// CommandPosZ 1, z 0.5 and scale 100, either branch sends 150.
        /// </summary>
        public override void JumpRelZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ += z;
            int scanPosZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

            // Type : Command
            if (type == eFunctionType.COMMAND)
            {                 
                RTC6Wrap.n_set_defocus(m_deviceNo, scanPosZ);
            }
            // Type : List
            else
            { 
                RTC6Wrap.n_set_defocus_list(m_deviceNo, scanPosZ);
            }
        }

        /// <summary>
        /// With encoder feedback on, both values come from the card. n_control_command with code
        /// 0x501 and selector 1 or 2 is issued on m_PrimaryHeadNo, then n_get_value reads the
        /// result at the same index. Otherwise no card call is made and the last commanded position
        /// is returned.
        /// </summary>
        public override void GetXYPos(out double x, out double y)
        {
            if (m_UseEncoderFeedbackMode == true)
            {
                RTC6Wrap.n_control_command(m_deviceNo, m_PrimaryHeadNo, 1, 0x501);
                int tempEncX = RTC6Wrap.n_get_value(m_deviceNo, 1);

                RTC6Wrap.n_control_command(m_deviceNo, m_PrimaryHeadNo, 2, 0x501);
                int tempEncY = RTC6Wrap.n_get_value(m_deviceNo, 2);

                // The values read above are mapped in place by transform().
                RTC6Wrap.transform(ref tempEncX, ref tempEncY, m_coordinationTransformPtr, 0);

                // The mapped values are divided by m_ScaleXYFactor, reversing the multiplication
                // used when positions are sent.
                x = tempEncX / m_ScaleXYFactor;
                y = tempEncY / m_ScaleXYFactor;
            }
            else
            {
                x = CommandPosX;
                y = CommandPosY;
            }
        }

        /// <summary>
        /// Unlike GetXYPos, this uses head 2 and value index 4 as literals instead of
        /// m_PrimaryHeadNo.
        /// </summary>
        public override void GetZPos(out double z)
        {
            if (m_UseEncoderFeedbackMode == true)
            {
                RTC6Wrap.n_control_command(m_deviceNo, 2, 1, 0x501);
                // The two-element array supplies the pair of ref arguments that transform needs.
                // Only element 0 carries the reading, element 1 is 0, and mode 1 is passed instead
                // of the 0 used for XY.
                int[] tempEncZ = new int[2];
                tempEncZ[0] = RTC6Wrap.n_get_value(m_deviceNo, 4);
                tempEncZ[1] = 0;

                RTC6Wrap.transform(ref tempEncZ[0], ref tempEncZ[1], m_coordinationTransformPtr, 1);
                // tempEncZ[0] / 16 is integer division and truncates before the scale is applied.
                // A reading of 32010 gives 2000, and with m_ScaleZFactor 100, z is 20.
                z = tempEncZ[0] / 16 / m_ScaleZFactor;
            }
            else
            {
                z = CommandPosZ;
            }
        }

        /// <summary>
        /// A value of 0 to 100 percent maps onto a 12-bit DAC: 100 * 40.95 = 4095. The cast
        /// truncates, so 50 gives 2047, and a negative input gives 0.
        /// </summary>
        public override void WriteDA(uint portNo, float value, eFunctionType type = eFunctionType.COMMAND)
        {
            uint da = value < 0 ? 0 : (uint)(value * 40.95);

            // Type : command
            if (type == eFunctionType.COMMAND)
            {
                // COMMAND writes the DAC now; any other type queues n_write_da_x_list.
                RTC6Wrap.n_write_da_x(m_deviceNo, portNo, da);
            }
            // Type : list
            else
            {
                RTC6Wrap.n_write_da_x_list(m_deviceNo, portNo, da);
            }
        }

        /// <summary>
        /// Counts become lengths as raw / 1000 * resolution, with the division done in float; raw
        /// 5000 with resolution 0.2 gives 1.0. A zero resolution yields 0 instead of dividing. In
        /// rotate mode both outputs are replaced by raw * 360 / rotate resolution, so raw 1000 with
        /// 4000 counts gives 90, or 0 if that resolution is 0.
        /// </summary>
        public override void GetEncoder(out double encoderX, out double encoderY, bool rotateMode = false)
        {
            int rawEncX;
            int rawEncY;
            RTC6Wrap.n_get_encoder(m_deviceNo, out rawEncX, out rawEncY);

            if (m_MarkingOnTheFlyEncoderResolutionX != 0)
                encoderX = (float)rawEncX / 1000F * m_MarkingOnTheFlyEncoderResolutionX;
            else
                encoderX = 0;

            if (m_MarkingOnTheFlyEncoderResolutionY != 0)
                encoderY = (float)rawEncY / 1000F * m_MarkingOnTheFlyEncoderResolutionY;
            else
                encoderY = 0;

            if (rotateMode)
            {
                if (m_MarkingOnTheFlyEncoderResolutionRotate != 0)
                {
                    encoderX = (float)rawEncX * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;
                    encoderY = (float)rawEncY * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;
                }
                else
                {
                    encoderX = 0;
                    encoderY = 0;
                }
            }
        }

        public override uint GetMarkingInfo()
        {
            return RTC6Wrap.n_get_marking_info(m_deviceNo);
        }

        public override uint GetStartStopInfo()
        {
            return RTC6Wrap.n_get_startstop_info(m_deviceNo);
        }

        public override void StoreEncoder(uint pos)
        {
            RTC6Wrap.n_store_encoder(m_deviceNo, pos);
        }

        /// <summary>
        /// Applies the same conversions as GetEncoder to four stored values. Outputs named encoder0
        /// use the X resolution and outputs named encoder1 use the Y resolution; each is zeroed
        /// when its resolution is 0. In rotate mode all four are recomputed as raw * 360 / rotate
        /// resolution.
        /// </summary>
        public override void ReadEncoder(out double encoder0_0, out double encoder1_0, out double encoder0_1,
            out double encoder1_1, bool rotateMode = false)
        {
            int tempEnc0_0, tempEnc1_0, tempEnc0_1, tempEnc1_1;
            RTC6Wrap.n_read_encoder(m_deviceNo, out tempEnc0_0, out tempEnc1_0, out tempEnc0_1, out tempEnc1_1);

            if (m_MarkingOnTheFlyEncoderResolutionX != 0)
            {
                encoder0_0 = (float)tempEnc0_0 / 1000F * m_MarkingOnTheFlyEncoderResolutionX;
                encoder0_1 = (float)tempEnc0_1 / 1000F * m_MarkingOnTheFlyEncoderResolutionX;
            }
            else
            {
                encoder0_0 = 0;
                encoder0_1 = 0;
            }

            if (m_MarkingOnTheFlyEncoderResolutionY != 0)
            {
                encoder1_0 = (float)tempEnc1_0 / 1000F * m_MarkingOnTheFlyEncoderResolutionY;
                encoder1_1 = (float)tempEnc1_1 / 1000F * m_MarkingOnTheFlyEncoderResolutionY;
            }
            else
            {
                encoder1_0 = 0;
                encoder1_1 = 0;
            }
            if (rotateMode)
            {
                encoder0_0 = (float)tempEnc0_0 * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;
                encoder1_0 = (float)tempEnc1_0 * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;

                encoder0_1 = (float)tempEnc0_1 * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;
                encoder1_1 = (float)tempEnc1_1 * 360F / m_MarkingOnTheFlyEncoderResolutionRotate;
            }

        }

        /// <summary>
        /// Turns a length into encoder counts as position * 1000 / resolution, the inverse of
        /// GetEncoder. Position 1.0 with resolution 0.2 gives 5000, which GetEncoder reports back
        /// as 1.0. A zero resolution throws before any card call, and counts outside the int range
        /// make Convert.ToInt32 throw. The last argument selects encoder 0.
        /// </summary>
        public override void WaitForEncoderX(double position)
        {
            if (m_MarkingOnTheFlyEncoderResolutionX == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = Convert.ToInt32(position * 1000 / m_MarkingOnTheFlyEncoderResolutionX);

            RTC6Wrap.n_wait_for_encoder(m_deviceNo, tickValue, 0);

        }

        /// <summary>
        /// Same conversion as WaitForEncoderX, using the Y resolution and waiting on encoder 1.
        /// </summary>
        public override void WaitForEncoderY(double position)
        {
            if (m_MarkingOnTheFlyEncoderResolutionY == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = Convert.ToInt32(position * 1000 / m_MarkingOnTheFlyEncoderResolutionY);

            RTC6Wrap.n_wait_for_encoder(m_deviceNo, tickValue, 1);

        }

        /// <summary>
        /// Converts degrees to counts as angle / 360 * rotate resolution, so 90 degrees with 4000
        /// counts gives 1000. The X variant waits on encoder 0 and the Y variant on encoder 1; both
        /// use the shared rotate resolution.
        /// </summary>
        public override void WaitForEncoderRotateX(double angle)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = System.Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);

            RTC6Wrap.n_wait_for_encoder(m_deviceNo, tickValue, 0);

        }

        public override void WaitForEncoderRotateY(double angle)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = System.Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);

            RTC6Wrap.n_wait_for_encoder(m_deviceNo, tickValue, 1);
        }

        /// <summary>
        /// The Mode variants convert exactly like the plain ones and also pass the
        /// eEncoderWaitThroughMode as its integer value.
        /// </summary>
        public override void WaitForEncoderRotateXMode(double angle, eEncoderWaitThroughMode mode)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = System.Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);

            RTC6Wrap.n_wait_for_encoder_mode(m_deviceNo, tickValue, 0, (int)mode);
        }

        public override void WaitForEncoderRotateYMode(double angle, eEncoderWaitThroughMode mode)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = System.Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);

            RTC6Wrap.n_wait_for_encoder_mode(m_deviceNo, tickValue, 1, (int)mode);
        }

        /// <summary>
        /// The resolution is copied into a double local before the zero check; the conversion is
        /// the same as in WaitForEncoderX.
        /// </summary>
        public override void WaitForEncoderXMode(double position, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = m_MarkingOnTheFlyEncoderResolutionX;

            if (encoderResolution == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = Convert.ToInt32(position * 1000 / encoderResolution);

            RTC6Wrap.n_wait_for_encoder_mode(m_deviceNo, tickValue, 0, (int)mode);

        }

        public override void WaitForEncoderYMode(double position, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = m_MarkingOnTheFlyEncoderResolutionY;

            if (encoderResolution == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = Convert.ToInt32(position * 1000 / encoderResolution);

            RTC6Wrap.n_wait_for_encoder_mode(m_deviceNo, tickValue, 1, (int)mode);

        }

        /// <summary>
        /// encoderNo 0 selects the X resolution and 1 the Y resolution. Any other number throws a
        /// plain Exception before the zero check. encoderNo is passed to the card unchanged.
        /// </summary>
        public override void WaitForEncoderMode(double position, uint encoderNo, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = 0.0;

            if (encoderNo == 0)
            {
                encoderResolution = m_MarkingOnTheFlyEncoderResolutionX;
            }
            else if (encoderNo == 1)
            {
                encoderResolution = m_MarkingOnTheFlyEncoderResolutionY;

            }
            else
            {
                throw new Exception("Encoder Number is incorrect");
            }

            if (encoderResolution == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }

            int tickValue = Convert.ToInt32(position * 1000 / encoderResolution);

            RTC6Wrap.n_wait_for_encoder_mode(m_deviceNo, tickValue, encoderNo, (int)mode);

        }

        /// <summary>
        /// Each bound is converted with its own axis resolution, as in WaitForEncoderX. With a zero
        /// resolution the quotient is infinite or NaN, so Convert.ToInt32 throws OverflowException.
        /// </summary>
        public override void WaitForEncoderRange(double minX, double maxX, double minY, double maxY)
        {
            int tickMinX = Convert.ToInt32(minX * 1000 / m_MarkingOnTheFlyEncoderResolutionX);
            int tickMaxX = Convert.ToInt32(maxX * 1000 / m_MarkingOnTheFlyEncoderResolutionX);
            int tickMinY = Convert.ToInt32(minY * 1000 / m_MarkingOnTheFlyEncoderResolutionY);
            int tickMaxY = Convert.ToInt32(maxY * 1000 / m_MarkingOnTheFlyEncoderResolutionY);

            tickMinX = CutValue(tickMinX, int.MinValue, int.MaxValue);
            tickMaxX = CutValue(tickMaxX, int.MinValue, int.MaxValue);
            tickMinY = CutValue(tickMinY, int.MinValue, int.MaxValue);
            tickMaxY = CutValue(tickMaxY, int.MinValue, int.MaxValue);

            RTC6Wrap.n_wait_for_encoder_in_range(m_deviceNo, tickMinX, tickMaxX, tickMinY,tickMaxY);


        }

        /// <summary>
        /// Same range wait, in degrees: each bound is converted as angle / 360 * rotate resolution,
        /// like WaitForEncoderRotateX.
        /// </summary>
        public override void WaitForEncoderRotateRange(double minX, double maxX, double minY, double maxY)
        {
            int tickMinX = Convert.ToInt32(minX / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            int tickMaxX = Convert.ToInt32(maxX / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            int tickMinY = Convert.ToInt32(minY / 360.0  * m_MarkingOnTheFlyEncoderResolutionRotate);
            int tickMaxY = Convert.ToInt32(maxY / 360.0  * m_MarkingOnTheFlyEncoderResolutionRotate);

            tickMinX = CutValue(tickMinX, int.MinValue, int.MaxValue);
            tickMaxX = CutValue(tickMaxX, int.MinValue, int.MaxValue);
            tickMinY = CutValue(tickMinY, int.MinValue, int.MaxValue);
            tickMaxY = CutValue(tickMaxY, int.MinValue, int.MaxValue);

            RTC6Wrap.n_wait_for_encoder_in_range(m_deviceNo, tickMinX, tickMaxX, tickMinY, tickMaxY);
        }

        /// <summary>
        /// The card factor is resolution * m_ScaleXYFactor / 1000. Zero is passed through
        /// unchecked. Any other value must have a magnitude from 2^-8 (0.00390625) to 16000, or
        /// ArgumentOutOfRangeException is thrown before the card call. With scale 1000, a
        /// resolution of 0.2 sends 0.2, while 0.001 gives 0.001 and throws.
        /// </summary>
        public override void SetFlyX(double encoderResolution)
        {
            double value = (encoderResolution * m_ScaleXYFactor) / 1000.0;
            if (value != 0)
            {
                if ((Math.Abs(value) < Math.Pow(2, -8)) || (16000 < Math.Abs(value)))
                {
                    throw new System.ArgumentOutOfRangeException("encoderResolution");
                }
            }
            RTC6Wrap.n_set_fly_x(m_deviceNo, value);
        }

        /// <summary>
        /// Same conversion and range rule as SetFlyX, for the Y axis.
        /// </summary>
        public override void SetFlyY(double encoderResolution)
        {
            double value = (encoderResolution * m_ScaleXYFactor) / 1000.0;
            if (value != 0)
            {
                if ((Math.Abs(value) < Math.Pow(2, -8)) || (16000 < Math.Abs(value)))
                {
                    throw new System.ArgumentOutOfRangeException("encoderResolution");
                }
            }
            RTC6Wrap.n_set_fly_y(m_deviceNo, value);
        }

        /// <summary>
        /// The center is converted like a position, but CommandPos is left unchanged. COMMAND
        /// applies it now; other types add it to the list.
        /// </summary>
        public override void SetRotateCenter(double posX, double posY, eFunctionType type = eFunctionType.COMMAND)
        {
            int scanPosX = Convert.ToInt32(posX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(posY * m_ScaleXYFactor);
            
            // Type : Command
            if (type == eFunctionType.COMMAND)
            {                
                RTC6Wrap.n_set_rot_center(m_deviceNo, scanPosX, scanPosY);
            }
            // Type : List
            else
            {                
                RTC6Wrap.n_set_rot_center_list(m_deviceNo, scanPosX, scanPosY);
            }
        }

        /// <summary>
        /// Passes the value straight through, without the scale conversion or range check that
        /// SetFlyX applies.
        /// </summary>
        public override void SetFlyRotate(double encoderResolution)
        {
            RTC6Wrap.n_set_fly_rot(m_deviceNo, encoderResolution);

        }

        public override void SetFlyRotatePos(double encoderResolution)
        {
            RTC6Wrap.n_set_fly_rot_pos(m_deviceNo, encoderResolution);
        }

        /// <summary>
        /// Both axes are checked before the single card call, so an out-of-range value on either
        /// axis throws and neither axis is activated. The exception names encoderResolution for
        /// both axes.
        /// </summary>
        public override void ActivateFlyXY(double encoderResolutionX, double encoderResolutionY)
        {
            double valueX = (encoderResolutionX * m_ScaleXYFactor) / 1000.0;
            double valueY = (encoderResolutionY * m_ScaleXYFactor) / 1000.0;
            if (valueX != 0)
            {
                if ((Math.Abs(valueX) < Math.Pow(2, -8)) || (16000 < Math.Abs(valueX)))
                {
                    throw new System.ArgumentOutOfRangeException("encoderResolution");
                }
            }
            if (valueY != 0)
            {
                if ((Math.Abs(valueY) < Math.Pow(2, -8)) || (16000 < Math.Abs(valueY)))
                {
                    throw new System.ArgumentOutOfRangeException("encoderResolution");
                }
            }
            RTC6Wrap.n_activate_fly_xy(m_deviceNo, valueX, valueY);


        }

        /// <summary>
        /// The body is empty, so this override accepts its arguments and sends nothing to the card.
        /// </summary>
        public override void ActivateFly1Axis(int axis, int mode, double scale, int offset)
        {
        }

        /// <summary>
        /// Sets the tracked position to x,y as an absolute move does, then sends the scaled
        /// coordinates to n_fly_return.
        /// </summary>
        public override void Fly_Return(double x, double y)
        {
            CommandPosX = x;
            CommandPosY = y;
            int scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
            RTC6Wrap.n_fly_return(m_deviceNo, scanPosX, scanPosY);
        }

        /// <summary>
        /// Unlike the move methods, the park calls leave CommandPos unchanged. The eParkType is
        /// sent as its numeric value.
        /// </summary>
        public override void ParkPosition(double posX,double posY,eParkType type =eParkType.VirtualImage)
        {
            int scanPosX = Convert.ToInt32(posX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(posY * m_ScaleXYFactor);
            RTC6Wrap.n_park_position(m_deviceNo,(uint)type, scanPosX, scanPosY);
        }

        public override void ParkReturn(double posX, double posY, eParkType type = eParkType.VirtualImage)
        {
            int scanPosX = Convert.ToInt32(posX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(posY * m_ScaleXYFactor);            
            RTC6Wrap.n_park_return(m_deviceNo, (uint)type, scanPosX, scanPosY);
        }

        /// <summary>
        /// The offsets are passed unscaled as ints, with 0 as the fourth argument.
        /// </summary>
        public override void InitFly2D(int offsetX = 0, int offsetY = 0)
        {
            RTC6Wrap.n_init_fly_2d(m_deviceNo, offsetX, offsetY, 0);
        }

        public override void SimulateEncoder(uint EncoderNo)
        {
            RTC6Wrap.n_simulate_encoder(m_deviceNo, EncoderNo);
        }

        public override void SetControlMode(uint mode)
        {
            RTC6Wrap.n_set_control_mode(m_deviceNo, mode);
        }

        /// <summary>
        /// Each delay is divided by 0.5, which doubles it, and then rounded, so a laserOnDelay of
        /// 25 becomes 50. The on delay is signed, so a negative value passes through; the off delay
        /// is unsigned.
        /// </summary>
        public override void SetLaesrDelay(int laserOnDelay, uint laserOffDelay)
        {
            RTC6Wrap.n_set_laser_delays(m_deviceNo, Convert.ToInt32((laserOnDelay / 0.5)),Convert.ToUInt32((laserOffDelay / 0.5))); 
        }

        /// <summary>
        /// Each delay is divided by 10 and rounded half to even by Convert.ToUInt32, so 105 becomes
        /// 10 and 115 becomes 12.
        /// </summary>
        public override void SetScannerDelay(uint jumpDelay , uint markDelay , uint arcDelay)
        {
            RTC6Wrap.n_set_scanner_delays(m_deviceNo, Convert.ToUInt32(jumpDelay / 10.0), Convert.ToUInt32(markDelay / 10.0), Convert.ToUInt32(arcDelay / 10.0));
        }

        /// <summary>
        /// All three speed setters send speed * m_ScaleXYFactor / 1000. With scale 1000 a speed of
        /// 2000 is sent as 2000; with scale 500 it is sent as 1000.
        /// </summary>
        public override void SetJumpSpeedCtrl(double speed)
        {
            double jumpSpeed = speed * m_ScaleXYFactor / 1000.0;
            RTC6Wrap.n_set_jump_speed_ctrl(m_deviceNo, jumpSpeed);
        }

        public override void SetJumpSpeed(double speed)
        {
            double jumpSpeed = speed * m_ScaleXYFactor / 1000.0;
            RTC6Wrap.n_set_jump_speed(m_deviceNo,jumpSpeed);
        }

        public override void SetMarkSpeed(double speed)
        {
            double markSpeed = speed * m_ScaleXYFactor / 1000.0;
            RTC6Wrap.n_set_mark_speed(m_deviceNo, markSpeed);
        }

        /// <summary>
        /// Convert.ToUInt32 turns the eListNo value into its underlying number.
        /// </summary>
        public override void SetStartList(eListNo no)
        {
            RTC6Wrap.n_set_start_list(m_deviceNo, Convert.ToUInt32(no));
        }

        /// <summary>
        /// Returns the card's result and always opens the list at position 0.
        /// </summary>
        public override uint LoadList(eListNo no)
        {
            return RTC6Wrap.n_load_list(m_deviceNo, Convert.ToUInt32(no), 0);
        }

        public override void SetEndList()
        {
            RTC6Wrap.n_set_end_of_list(m_deviceNo);
        }

        public override void ExecuteList(eListNo no)
        {
            RTC6Wrap.n_execute_list(m_deviceNo, Convert.ToUInt32(no));
        }

        public override void StartLoop()
        {
            RTC6Wrap.n_start_loop(m_deviceNo);
        }

        public override void QuitLoop()
        {
            RTC6Wrap.n_quit_loop(m_deviceNo);
        }

        public override void AutoChange() 
        {
            RTC6Wrap.n_auto_change(m_deviceNo);
        }

        /// <summary>
        /// Any nonzero status counts as busy; the position output is read and discarded. Initialize
        /// spins on this method until it returns false.
        /// </summary>
        public override bool GetBusyStatus()
        {
            uint status;
            uint pos;
            RTC6Wrap.n_get_status(m_deviceNo, out status, out pos);
            if (status != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void StopExecution()
        {
            RTC6Wrap.n_stop_execution(m_deviceNo);
        }

        public override uint GetRTCVersion()
        {
            return RTC6Wrap.n_get_rtc_version(m_deviceNo);
        }

        public override uint GetDLLVersion()
        {

            return RTC6Wrap.get_dll_version();
        }

        /// <summary>
        /// halfPeriod is 32 / periodHz * 10^6, truncated, so 20000 Hz gives 1600. Pulse widths are
        /// multiplied by 64 and truncated, so 2.5 gives 160. A periodHz of 0 gives an infinite
        /// quotient, whose cast to uint is unspecified in C#. The trailing 1 is passed unchanged.
        /// </summary>
        public override void SetLaserTiming(uint periodHz,double laser1PulseWidthUs, double laser2PulseWidthUs)
        {
            uint halfPeriod;
            uint laser1PulseWidthBits;
            uint laser2PulseWidthBits;

            halfPeriod = (uint)((32 / (double)periodHz) * 1000000);
            laser1PulseWidthBits = (uint)(laser1PulseWidthUs * 64);
            laser2PulseWidthBits = (uint)(laser2PulseWidthUs * 64);

            RTC6Wrap.n_set_laser_timing(m_deviceNo, halfPeriod, laser1PulseWidthBits, laser2PulseWidthBits, 1);
        }

        /// <summary>
        /// Uses the same halfPeriod formula as SetLaserTiming. The pulse length is a uint,
        /// multiplied by 64 in unchecked arithmetic.
        /// </summary>
        public override void SetLaserPulse(uint periodHz, uint laserPulseLength)
        {
            uint halfPeriod = (uint)((32 / (double)periodHz) * 1000000);
            RTC6Wrap.n_set_laser_pulses(m_deviceNo, halfPeriod, laserPulseLength * 64);
        }

        /// <summary>
        /// Uses the same period and width encoding as SetLaserTiming.
        /// </summary>
        public override void SetLaserPulseCtrl(uint periodHz, uint laserPulseLength)
        {
            uint halfPeriod;
            uint laserPulseWidthBits;

            halfPeriod = (uint)((32 / (double)periodHz) * 1000000);
            laserPulseWidthBits = laserPulseLength * 64;

            RTC6Wrap.n_set_laser_pulses_ctrl(m_deviceNo,halfPeriod, laserPulseWidthBits);
        }

        /// <summary>
        /// Same period and width encoding as SetLaserTiming, sent through n_set_standby.
        /// </summary>
        public override void SetStandby(uint periodHz, uint laserPulseWidthUs)
        {
            uint halfPeriod;
            uint laserPulseWidthBits;

            halfPeriod = (uint)((32 / (double)periodHz) * 1000000);
            laserPulseWidthBits = laserPulseWidthUs * 64;

            RTC6Wrap.n_set_standby(m_deviceNo, halfPeriod, laserPulseWidthBits);
        }

        public override void SetLaserMode(eLaserMode mode)
        {
            RTC6Wrap.n_set_laser_mode(m_deviceNo,(uint)mode);
        }

        public override void SetLaserControl(uint ctrl)
        {
            RTC6Wrap.n_set_laser_control(m_deviceNo,ctrl);
        }

        /// <summary>
        /// The width is multiplied by 64, as the laser pulse widths are.
        /// </summary>
        public override void SetFirstPulseKiller(uint width)
        {
            uint laserPulseWidthBits;

            laserPulseWidthBits = width * 64;

            RTC6Wrap.n_set_firstpulse_killer(m_deviceNo, laserPulseWidthBits);
        }

        public override void LaserSignalOn()
        {
            RTC6Wrap.n_laser_signal_on(m_deviceNo);
        }

        public override void LaserSignalOff()
        {
            RTC6Wrap.n_laser_signal_off(m_deviceNo);
        }

        /// <summary>
        /// The interval is multiplied by 100 and truncated, so 1.234 gives 123 and any interval
        /// below 0.01 gives 0.
        /// </summary>
        public override void LaserOnList(double interval)
        {
            uint laserOnList;

            laserOnList = (uint)(interval * 100);

            RTC6Wrap.n_laser_on_list(m_deviceNo, laserOnList);
        }


        /// <summary>
        /// The delay is multiplied by 100 in uint arithmetic, so 50 becomes 5000.
        /// </summary>
        public override void LongDelay(uint delay)
        {
            uint longDelay;

            longDelay = delay * 100;

            RTC6Wrap.n_long_delay(m_deviceNo, longDelay);
        }

        /// <summary>
        /// Always targets m_PrimaryHeadNo. The angle is sent as given, without the sign flip used
        /// for arcs.
        /// </summary>
        public override void SetAngle(double angle , uint atOnce , eFunctionType type = eFunctionType.COMMAND) 
        {
            // Command
            if(type == eFunctionType.COMMAND )
            {                
                RTC6Wrap.n_set_angle(m_deviceNo, m_PrimaryHeadNo, angle, atOnce);
            }
            // List
            else  
            {
                RTC6Wrap.n_set_angle_list(m_deviceNo, m_PrimaryHeadNo, angle, atOnce);
            }
        }


        /// <summary>
        /// Offsets are scaled like positions but do not change CommandPos.
        /// </summary>
        public override void SetOffset(double offsetX, double offsetY, uint atOnce, eFunctionType type = eFunctionType.COMMAND) 
        {
            int scanPosX = Convert.ToInt32(offsetX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(offsetY * m_ScaleXYFactor);
          
            // Command
            if (type == eFunctionType.COMMAND)
            {
                RTC6Wrap.n_set_offset(m_deviceNo, m_PrimaryHeadNo, scanPosX, scanPosY, atOnce);
            }
            // List
            else
            {
                RTC6Wrap.n_set_offset_list(m_deviceNo, m_PrimaryHeadNo, scanPosX, scanPosY, atOnce);
            }
        }

        public override void DisableLaser()
        {
            RTC6Wrap.n_disable_laser(m_deviceNo);
        }

        public override void EnableLaser()
        {
            RTC6Wrap.n_enable_laser(m_deviceNo);
        }

        /// <summary>
        /// A negative period is sent as 0; otherwise it is multiplied by 100 and truncated, as in
        /// LaserOnList. Power uses the same 40.95 mapping as WriteDA, so 100 gives 4095.
        /// </summary>
        public override void ParaLaserOnPulsesList(double period, uint pulses, float powerValue)
        {
            uint tempPeriod = 0;
            if (period >= 0)
            {
                tempPeriod = (uint)(period * 100);
            }

            uint power = (uint)(powerValue * 40.95);

            RTC6Wrap.n_para_laser_on_pulses_list(m_deviceNo, tempPeriod, pulses, power);
        }

        /// <summary>
        /// The Para moves update CommandPos and scale coordinates the same way as MarkAbs, MarkRel
        /// and the list branches of the jumps. They also send a DAC value computed as power *
        /// 40.95, truncated.
        /// </summary>
        public override void ParaMarkAbs(double x, double y, float power)
        {
            CommandPosX = x;
            CommandPosY = y;
            int scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
            uint da = (uint)(power * 40.95);
            RTC6Wrap.n_para_mark_abs(m_deviceNo, scanPosX, scanPosY, da);
        }

        public override void ParaMarkRel(double x, double y, float power)
        {
            CommandPosX += x;
            CommandPosY += y;
            int scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);
            uint da = (uint)(power * 40.95);
            RTC6Wrap.n_para_mark_rel(m_deviceNo, scanPosX, scanPosY, da);
        }

        public override void ParaJumpAbs(double x, double y, float power)
        {
            CommandPosX = x;
            CommandPosY = y;
            int scanPosX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
            uint da = (uint)(power * 40.95);
            RTC6Wrap.n_para_jump_abs(m_deviceNo, scanPosX, scanPosY, da);
        }

        public override void ParaJumpRel(double x, double y, float power)
        {
            CommandPosX += x;
            CommandPosY += y;
            int scanPosX = Convert.ToInt32(x * m_ScaleXYFactor);
            int scanPosY = Convert.ToInt32(y * m_ScaleXYFactor);
            uint da = (uint)(power * 40.95);
            RTC6Wrap.n_para_jump_rel(m_deviceNo, scanPosX, scanPosY, da);
        }

        public override void SetVectorControl(uint portNo, uint value)
        {
            RTC6Wrap.n_set_vector_control(m_deviceNo, portNo, value);
        }

        public override void StopTrigger()
        {
            RTC6Wrap.n_stop_trigger(m_deviceNo);
        }

        /// <summary>
        /// The period is divided by 10 using integer division, so 25 becomes 2 and any value below
        /// 10 becomes 0. This overload records four signals; the one below records two.
        /// </summary>
        public override void SetTrigger(uint period, eRecordSignal  signal1, eRecordSignal signal2, eRecordSignal signal3, eRecordSignal signal4)
        {
            uint tempPeriod = period / 10;
            RTC6Wrap.n_set_trigger4(m_deviceNo, tempPeriod, (uint) signal1, (uint) signal2, (uint) signal3, (uint) signal4);
        }

        public override void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2)
        {
            uint tempPeriod = period / 10;
            RTC6Wrap.n_set_trigger(m_deviceNo, tempPeriod, (uint)signal1, (uint)signal2);
        }

        public override void Measurement_status(out uint busy, out uint pos)
        {
            RTC6Wrap.n_measurement_status(m_deviceNo, out busy, out pos);
        }

        public override uint ReadStatus()
        {
           return RTC6Wrap.n_read_status(m_deviceNo);
        }

        /// <summary>
        /// The caller receives a new array of number elements. The whole shared buffer is zeroed
        /// first, the card fills it, and the first number entries are copied out. With number 0 the
        /// result is an empty array, though the buffer is still cleared and read.
        /// </summary>
        public override void GetWaveForm(uint channel, uint number, out int[] data)
        {
            data = new int[number];
            for (int i = 0; i < m_getWaveformPtr.Length; i++)
            {
                m_getWaveformPtr[i] = 0;
            }

            RTC6Wrap.n_get_waveform(m_deviceNo, channel, number, m_getWaveformPtr);

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_getWaveformPtr[i];
            }

        }

        /// <summary>
        /// Disabling only forces frequency to 0; the amplitudes are still scaled and sent.
        /// Convert.ToUInt32 rounds them, and a scaled amplitude that rounds below zero throws
        /// OverflowException.
        /// </summary>
        public override void SetWobbelMode(bool wobbelEnable, double transversal, double longitudinal, double frequency, int shape)
        {
            if (wobbelEnable == false)
            {
                frequency = 0;
            }
            uint tempTransversal = Convert.ToUInt32( (transversal * m_ScaleXYFactor));
            uint tempLongitudinal = Convert.ToUInt32((longitudinal * m_ScaleXYFactor));

            RTC6Wrap.n_set_wobbel_mode(m_deviceNo, tempTransversal, tempLongitudinal, frequency, shape);
        }

        public override void SetWobbelDirection(int dX, int dY)
        {
            RTC6Wrap.n_set_wobbel_direction(m_deviceNo, dX, dY);
        }

        /// <summary>
        /// The values pass through unscaled, unlike in SetWobbelMode.
        /// </summary>
        public override void SetWobbelVector(double transversal, double longitudinal, uint period, float power)
        {
            RTC6Wrap.n_set_wobbel_vector(m_deviceNo, transversal, longitudinal, period, power);
        } 

        /// <summary>
        /// Packs the three selections into one word: pin2 in the lowest bits, pin1 shifted left by
        /// 2 and pin9 shifted left by 4. With pin2 1, pin1 2 and pin9 1, the value is 16 | 8 | 1 =
        /// 25. Values above 3 for pin2 or pin1 overlap the next field.
        /// </summary>
        public override void ConfigLaserSignal(eLaserSignal pin2, eLaserSignal pin1, eLaserSignal pin9)
        {
            uint tempPin2 = (uint)pin2;
            uint tempPin1 = (uint)pin1;
            uint tempPin9 = (uint)pin9;
            uint value = tempPin9 << 4 | tempPin1 << 2 | tempPin2;
            RTC6Wrap.n_config_laser_signals(m_deviceNo, value);
        }

        /// <summary>
        /// The int is cast to uint, and 0 is always passed as the second table argument.
        /// </summary>
        public override void SelectCorrectionTable(int no)
        {
            RTC6Wrap.n_select_cor_table(m_deviceNo, (uint) no, 0);
        }

        public override void SetEthernetConfigLinkLoss(eEthConfigLinkLossMode mode)
        {
            // Empty Function
        }

        /// <summary>
        /// Always reports success, with errorCode 0 and a return value of 0, without contacting the
        /// card.
        /// </summary>
        public override int CheckEthernetConnection(out uint errorCode)
        {
            // Empty Function
            errorCode = 0;
            return 0;
        }

        /// <summary>
        /// The timer calls take no device number, unlike the n_ calls.
        /// </summary>
        public override void SaveAndRestartTimer()
        {
            RTC6Wrap.save_and_restart_timer();
        }

        public override double GetTime()
        {
           return RTC6Wrap.get_time();
        }

        /// <summary>
        /// The two memory sizes are passed to n_config_list unchanged.
        /// </summary>
        public override void SetConfigList(uint mem1, uint mem2)
        {
            RTC6Wrap.n_config_list(m_deviceNo, mem1, mem2);
        }

        public override uint GetListSpace()
        {
            return RTC6Wrap.n_get_list_space(m_deviceNo);
        }

        /// <summary>
        /// Returns the card code unchanged; Initialize treats any nonzero code as a failure.
        /// </summary>
        public override uint LoadProgramFile(string fileName)
        {
            return RTC6Wrap.n_load_program_file(m_deviceNo, fileName);
        }

        /// <summary>
        /// Mode 3 is used when use3DMode is true and 2 otherwise. correctionNo selects the table
        /// slot; Initialize uses 1 and 2.
        /// </summary>
        public override uint LoadCorrectionFile(string fileName, uint correctionNo, bool use3DMode)
        {
            uint mode = (uint)(use3DMode ? 3 : 2);
            return RTC6Wrap.n_load_correction_file(m_deviceNo, fileName, correctionNo, mode);
        }

        /// <summary>
        /// Clamps value into the range min to max, checking max first: CutValue(12, 0, 10) is 10
        /// and CutValue(-3, 0, 10) is 0.
        /// </summary>
        public static int CutValue(int value,int min,int max)
        {
            if(value > max)
            {
                return max;
            }
            else if(value < min)
            {
                return min;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Takes no device number, unlike SetPortDefault below.
        /// </summary>
        public override void SetLaserPinOutList(uint pins)
        {
            RTC6Wrap.set_laser_pin_out_list(pins);
        }

        /// <summary>
        /// The same call Initialize uses to zero each port, but with a value chosen by the caller.
        /// </summary>
        public override void SetPortDefault(uint port, uint value)
        {
            RTC6Wrap.n_set_port_default(m_deviceNo, port, value);
        }

        public override void SetLaserPinOut(uint pins)
        {
            RTC6Wrap.set_laser_pin_out(pins);
        }

        /// <summary>
        /// 가장 최근에 발생한 Error를 반환함
        /// </summary>
        /// <returns>0:OK , !=0:ERROR</returns>
        public override uint GetLastError()
        {
            return RTC6Wrap.get_last_error();
        }


    }
}
