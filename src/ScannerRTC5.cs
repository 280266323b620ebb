using Aurora.Api;
using System;
using System.Runtime.InteropServices;


namespace AuroraLaserScanner
{
    /// <summary>
    /// RTC5 제품 군에 해당 하는 Class.
    /// </summary>
    internal class ScannerRTC5 : ScannerObj
    {
        //해당 클래스 로그 표시용
        private static readonly Logger Log = new Logger("Scanner");

        /// <summary>
        /// 스캐너의 좌표 변화값.
        /// </summary>
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 528520)]
        uint[] m_coordinationTransformPtr = new uint[528520];
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024 * 1024)]
        int[] m_getWaveformPtr = new int[1024 * 1024];

        // MEM1 -> LIST 사용, MEM2 -> CORRECTION 사용 , BOTH 기본 값 설정
        private static uint MEM1 = 0x100000;
        private static uint MEM2 = 0;

        /// <summary>
        /// 생성자.
        /// </summary>
        public ScannerRTC5(
            ) : base(

        )
        {

        }

        /// <summary>
        /// 스캐너를 오픈 하는 함수.
        /// </summary>
        public override uint Open()
        {
            uint code = 0;
            try
            {
                // 스캐너 DLL파일 초기화.
                code = RTC5Wrap.init_rtc5_dll();

                // An init code of 0 or 2 is accepted as a successful open. Any other code frees
                // the DLL and throws, but only while the unit is not already open; a second Open
                // on an open unit keeps going and returns the code.
                if (false == IsOpenUnit && code != 0 && code != 2)
                {
                    RTC5Wrap.free_rtc5_dll();
                    throw new Exception(
                        "ERR_SCANNER_FAIL_TO_OPEN_DLL_FILE" + ";" +
                        "ERROR CODE" + ":" + code.ToString()
                    );
                }

                // 스캐너 DLL파일 초기화에 이상이 없으면 IsOpenUnit = true
                IsOpenUnit = true;

            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method, so callers see
                // the failure as coming from Open rather than from the wrapper call.
                throw ex;
            }
            // The raw init code is returned even on the accepted nonzero value 2, so callers can
            // tell a clean open from the tolerated case.
            return code;
        }

        /// <summary>
        /// 스캐너를 클로즈 하는 함수.
        /// </summary>
        public override void Close()
        {
            if (IsOpenUnit)
            {
                // 스캐너 DLL 파일 해제
                RTC5Wrap.free_rtc5_dll();
                // 스캐너 DLL이 해제되면 IsOpenUnit = false
                IsOpenUnit = false;
            }
        }

        /// <summary>
        /// 스캐너 초기화 실행 함수.
        /// </summary>
        public override int Initialize(ScannerConfig config)
        {
            uint code = 0;

            //해당 스캐너 Config Value 입력
            int ret = base.Initialize(config);
            if (ret != 0)
            {
                return ret;
            }

            // 해당 Code에서 스캐너 실행을 강제로 중지함.
            RTC5Wrap.n_stop_execution(m_deviceNo);
            // Any running list is stopped first so that loading files and reconfiguring do not
            // clash with a job already running on the card.
            Log.D("[RTC5ScannerUnit] 스캐너 실행 강제 정지");

            // Program 파일 로딩
            code = LoadProgramFile(config.ProgramFile);
            if (code != 0)
            {
                Log.E(
                    "ERR_SCANNER_FAIL_TO_LOAD_PROGRAM_FILE" + ";" +
                        "ERROR CODE" + ":" + code.ToString() + ","+"FILE"+":" + config.ProgramFile);
                // Each load failure is logged and returns -3000000, leaving the remaining setup
                // steps undone.
                return -3000000;
            }
            Log.D("[RTC5ScannerUnit] Program 파일(" + config.ProgramFile + ") 로딩");

            // Correction 파일 로딩(카드 내부 Memory에 Correction 파일을 올림.)
            code = LoadCorrectionFile(config.CorrectionFile, 1, config.Use3DMode);
            if (code != 0)
            {
                Log.E(
                    "ERR_SCANNER_FAIL_TO_LOAD_CORRECTION_FILE" + ";" +
                        "ERROR CODE" + ":" + code.ToString() + "," + "FILE" + ":" + config.CorrectionFile);
                return -3000000;
            }
            Log.D("[RTC5ScannerUnit] Correction 파일(" + config.CorrectionFile + ") 로딩");

            // Laser Correction 파일 로딩(카드 내부 Memory에 Correction 파일을 올림.)
            code = LoadCorrectionFile(config.LaserCorrectionFile, 2, config.Use3DMode);
            if (code != 0)
            {
                Log.E(
                    "ERR_SCANNER_FAIL_TO_LOAD_CORRECTION_FILE" + ";" +
                        "ERROR CODE" + ":" + code.ToString() + "," + "FILE" + ":" + config.LaserCorrectionFile);
                return -3000000;
            }
            Log.D("[RTC5ScannerUnit] Correction 파일(" + config.LaserCorrectionFile + ") 로딩");

            //Correction 파일 중 1번 Correction 파일을 Table로 설정.
            SelectCorrectionTable(1);
            Log.D("[RTC5ScannerUnit] Correction Table 설정");

            // Program control 모드 설정.
            this.SetControlMode(config.ControlMode);
            Log.D(string.Format("[RTC5ScannerUnit] Control 모드 설정(Value:{0})", config.ControlMode));

            // Markboard Laser 모드 설정
            SetLaserMode(config.LaserMode);
            Log.D(string.Format("[RTC5ScannerUnit] Laser 모드 설정(Value:{0})", config.LaserMode));

            // Laser Control 상태 설정(LaserControl 핀 출력 설정)
            SetLaserControl(config.LaserControl);
            Log.D(string.Format("[RTC5ScannerUnit] Laser 컨트롤값 설정(Value:{0})", config.LaserControl));

            // First Pulse Killer 시간 설정.
            SetFirstPulseKiller(config.FirstPulseKiller);
            Log.D(string.Format("[RTC5ScannerUnit] Firse Killer값 설정(Value:{0})", config.FirstPulseKiller));

            // Laser Signal 핀 설정 (2번, 1번, 9번 핀 설정)
            ConfigLaserSignal(config.LaserSiganlPin2, config.LaserSiganlPin1, config.LaserSiganlPin9);
            Log.D(string.Format("[RTC5ScannerUnit] Laser Signal Pin (Value:{0},{1},{2})", config.LaserSiganlPin2, config.LaserSiganlPin1, config.LaserSiganlPin9));

            // Ethernet 와의 연결이 끊김에 대한 설정
            this.SetEthernetConfigLinkLoss(config.EthernetConfigLinkLoss);
            Log.D(string.Format("[RTC5ScannerUnit] Ehternet 연결 끊김 설정(Value:{0})", config.EthernetConfigLinkLoss));

            // Scanner ouput로 나가는 Port 갯수 설정(0~4);
            for (uint i = 0; i < PORT_COUNT; i++)
            {
                RTC5Wrap.n_set_port_default(m_deviceNo, i, 0);
                Log.D(string.Format("[RTC5ScannerUnit] {0}번 Port 값 초기화", i + 1));
            }

            //해당 스캐너 메모리 설정.
            SetConfigList(config.memory1, config.memory2);
            Log.D(string.Format("[RTC5ScannerUnit] ConfigList Portion값 설정(Memory1:{0} / Memory2:{1})", config.memory1, config.memory2));

            //해당 스캐너 Default 값 설정
            SetStartList(eListNo.LIST1);

            //마킹 지연 시간 설정.
            SetScannerDelay(config.JumpDelay, config.MarkDelay, config.PolygonDelay);
            Log.D(string.Format("[RTC5ScannerUnit] 스캐너 Delay값 설정(Jump:{0},Mark:{1},Polygon:{2})", config.JumpDelay, config.MarkDelay, config.PolygonDelay));

            // 레이저 On, Off 지연 시간 설정
            SetLaesrDelay(config.LaserOnDelay, config.LaserOffDelay);
            Log.D(string.Format("[RTC5ScannerUnit] 레이저 Delay값 설정(On:{0},Off:{1})", config.LaserOnDelay, config.LaserOffDelay));

            //Port1, Port2, Port9, 설정
            SetLaserTiming(config.LaserPeriod, config.Laser1PulseWidth, config.Laser1PulseWidth);
            Log.D(string.Format("[RTC5ScannerUnit] 레이저 Timing값 설정(Period:{0},Laser1PulseWidth:{1})", config.LaserPeriod, config.Laser1PulseWidth));

            // 해당 카드의 이동 속도 초기화 설정
            SetJumpSpeed(config.JumpSpeed);
            SetMarkSpeed(config.MarkSpeed);
            Log.D(string.Format("[RTC5ScannerUnit] 스캐너 속도값 설정(Jump:{0},Mark:{1})", config.JumpSpeed, config.MarkSpeed));
            
            // 해당 스캐너 리스트의 끝자락 표시
            SetEndList();

            // 해당 카드의 리스트 실행
            ExecuteList(eListNo.LIST1);

            // 스캐너 상태가 Busy가 아닐때 반복
            while (GetBusyStatus()) { }

            // The tracked command position is reset to the origin to match the home position sent
            // next.
            CommandPosX = 0;
            CommandPosY = 0;
            CommandPosZ = 0;


            // 스캐너의 위치 원점 이동
            if (config.Use3DMode == true)
            {
                int originPosx = 0, originPosy = 0, originPosz = 0;
                RTC5Wrap.n_home_position_xyz(m_deviceNo, originPosx, originPosy, originPosz);
                Log.D("[RTC5ScannerUnit] 스캐너 X,Y,Z축 위치값 원점복귀");
            }
            else
            {
                int originPosx = 0, originPosy = 0;
                RTC5Wrap.n_home_position(m_deviceNo, originPosx, originPosy);
                Log.D("[RTC5ScannerUnit] 스캐너 X,Y,Z축 위치값 원점복귀");
            }
            
            // RotateCenter 넣어주는거 RotateCenter 설정( Tool에 따라서 OffsetModeRotate 함수를 안타는 구간이 있음.)
            if (config.UseMarkingOnTheFly == true && config.OnTheFlyCoordinate == eOntheFlyCoordinate.Rotate)
            {
                // The rotate centre is set only for marking on the fly with rotate coordinates.
                SetRotateCenter(config.MarkingOnTheFlyRotateCenterX, config.MarkingOnTheFlyRotateCenterY, eFunctionType.COMMAND);
            }

            //해당 스캐너의 Offset값 설정.
            SetOffset(
                config.TranslationXOffset,
                config.TranslationYOffset,
                1,
                eFunctionType.COMMAND);
            SetAngle
            (
                config.TranslationAngle,
                1,
                eFunctionType.COMMAND
            );
            Log.D(string.Format("[RTC5ScannerUnit] 스캐너 좌표 변화값 설정(X,Y,Θ:{0},{1},{2})", config.TranslationXOffset, config.TranslationYOffset, config.TranslationAngle));
            
            // 스캐너 상태가 Busy가 아닐때 반복
            while (GetBusyStatus()) { }

            // 위의 설정들을 Laser Controller 카드(LMC::head.nPrimaryLaser컨트롤러)에 Upload
            code = RTC5Wrap.n_upload_transform(this.m_deviceNo, config.PrimaryHeadNo, m_coordinationTransformPtr);
            if (code != 0)
            {
                throw new Exception(
                    "ERR_SCANNER_FAIL_TO_UPLOAD_TRANSFORM" + ";" +
                    "ERROR CODE" + ":" + code.ToString()
                );
            }
            Log.D("[RTC5ScannerUnit] Upload Transformation  작업 완료");

            //스캐너에 넣어준 설정 값 성공 시, 0을 리턴.
            return 0;
        }

        /// <summary>
        /// 스캐너의 절대 점프 좌표를 설정하는 함수.
        /// </summary>
        /// <param name="x">목표 도달하는 x 좌표.</param>
        /// <param name="y">목표 도달하는 y 좌표.</param>
        public override void JumpAbs(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX = x;
            CommandPosY = y;
            // Field units are converted to card bits by the XY scale factor; Convert.ToInt32
            // rounds to even at .5 and throws OverflowException when the product leaves the int
            // range.
            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_goto_xy(m_deviceNo, posX, posY);
            }
            else
            {
                RTC5Wrap.n_jump_abs(m_deviceNo, posX, posY);
            }
        }

        /// <summary>
        /// 스캐너의 절대 점프 좌표를 설정하는 함수.
        /// </summary>
        /// <param name="x">목표 도달하는 x 좌표.</param>
        /// <param name="y">목표 도달하는 y 좌표.</param>
        public override void JumpAbs3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX = x;
            CommandPosY = y;
            CommandPosZ = z;
            
            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
            // Z uses its own scale factor, separate from X and Y.
            int posZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_goto_xyz(m_deviceNo, posX, posY, posZ);
            }
            else
            {
                RTC5Wrap.n_jump_abs_3d(m_deviceNo, posX, posY, posZ);
            }
        }

        /// <summary>
        /// 스캐너의 상대 점프 좌표를 설정하는 함수.
        /// </summary>
        /// <param name="x">현재 위치로 부터 이동할  x 좌표.</param>
        /// <param name="y">현재 위치로 부터 이동할  y 좌표.</param>
        public override void JumpRel(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            // The tracked position is advanced before the command is sent in both modes, so it
            // must stay in step with every relative move for later absolute reads to match.
            CommandPosX += x;
            CommandPosY += y;

            if (type == eFunctionType.COMMAND)
            {
                int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
                int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

                RTC5Wrap.n_goto_xy(m_deviceNo, posX, posY);
            }
            else
            {
                // List mode sends only the offset to the relative jump, while command mode has no
                // relative call and instead moves to the accumulated absolute position.
                int posX = Convert.ToInt32(x * m_ScaleXYFactor);
                int posY = Convert.ToInt32(y * m_ScaleXYFactor);

                RTC5Wrap.n_jump_rel(m_deviceNo, posX, posY);
            }
        }

        /// <summary>
        /// 스캐너의 상대 점프 좌표를 설정하는 함수.
        /// </summary>
        /// <param name="x">현재 위치로 부터 이동할  x 좌표.</param>
        /// <param name="y">현재 위치로 부터 이동할  y 좌표.</param>
        public override void JumpRel3D(double x, double y, double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosX += x;
            CommandPosY += y;
            CommandPosZ += z;

            if (type == eFunctionType.COMMAND)
            {
                int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
                int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);
                int posZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

                RTC5Wrap.n_goto_xyz(m_deviceNo, posX, posY, posZ);
            }
            else
            {
                int posX = Convert.ToInt32(x * m_ScaleXYFactor);
                int posY = Convert.ToInt32(y * m_ScaleXYFactor);
                int posZ = Convert.ToInt32(z * m_ScaleZFactor);

                RTC5Wrap.n_jump_rel_3d(m_deviceNo, posX, posY, posZ);
            }
        }

        /// <summary>
        /// 스캐너의 마킹동작을 하는 함수.
        /// ex) MarkAbs(1.0, 10.0);
        /// </summary>
        /// <param name="x"> 
        /// 마킹을 시작 하는 x 좌표.
        /// </param>
        /// <param name="y"> 
        /// 마킹 점프를 시작 하는 y 좌표.
        /// </param>
        public override void MarkAbs(double x, double y)
        {
            CommandPosX = x;
            CommandPosY = y;

            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            RTC5Wrap.n_mark_abs(m_deviceNo, posX, posY);
        }

        /// <summary>
        /// 스캐너의 상대 마킹동작을 하는 함수.
        /// ex) MarkRel(1.0, 10.0);
        /// </summary>
        /// <param name="x"> 
        /// 마킹을 시작 하는 점프 x 좌표.
        /// </param>
        /// <param name="y"> 
        /// 마킹을 시작 하는  y 좌표.
        /// </param>
        public override void MarkRel(double x, double y)
        {
            CommandPosX += x;
            CommandPosY += y;

            // Only the relative offset is scaled and sent, while the tracked position holds the
            // accumulated absolute value.
            int posX = Convert.ToInt32(x * m_ScaleXYFactor);
            int posY = Convert.ToInt32(y * m_ScaleXYFactor);

            RTC5Wrap.n_mark_rel(m_deviceNo, posX, posY);
        }

        /// <summary>
        /// 현재 위치로 부터 x, y 좌표에 지정한 각도만큼 원호를 그리는 함수.
        /// 각도가 양수이면 Counter Clock Wise,
        /// 음수이면 Clock Wise.
        /// ex) ArcAbs(10.0, 20.0, -90);
        /// <br/>
        /// 현재 위치가 (0.0, 0.0)에서 호출할 경우,
        /// (10.0, 20.0)의 좌표로 90도만큼 Clock Wise의 방향으로 원호를 그림.
        /// </summary>
        /// <param name="x">원호를 그릴 종료 좌표를 x값</param>
        /// <param name="y">원호를 그릴 종료 좌표를 y값</param>
        /// <param name="angle">원호를 그릴 각도</param>
        public override void ArcAbs(double x, double y, double angle)
        {
            CommandPosX = x;
            CommandPosY = y;

            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            // The angle sign is inverted so that a positive angle from the caller is counter
            // clockwise as documented, which is the opposite of the sign the card call receives.
            RTC5Wrap.n_arc_abs(m_deviceNo, posX, posY, angle * -1);
        }

        /// <summary>
        /// 현재 위치로 부터 x, y 좌표에 지정한 각도만큼 원호를 그리는 함수.
        /// 각도가 양수이면 Counter Clock Wise,
        /// 음수이면 Clock Wise.
        /// ex) ArcAbs(10.0, 20.0, -90);
        /// <br/>
        /// 현재 위치가 (0.0, 0.0)에서 호출할 경우,
        /// (10.0, 20.0)의 좌표로 90도만큼 Clock Wise의 방향으로 원호를 그림.
        /// </summary>
        /// <param name="x">원호를 그릴 종료 좌표를 x값</param>
        /// <param name="y">원호를 그릴 종료 좌표를 y값</param>
        /// <param name="angle">원호를 그릴 각도</param>
        public override void ArcRel(double x, double y, double angle)
        {
            CommandPosX += x;
            CommandPosY += y;

            int posX = Convert.ToInt32(x * m_ScaleXYFactor);
            int posY = Convert.ToInt32(y * m_ScaleXYFactor);

            RTC5Wrap.n_arc_rel(m_deviceNo, posX, posY, angle * -1);
        }

        /// <summary>
        /// 스캐너의 초점을 절대 좌표로 설정하는 값.
        /// </summary>
        /// <param name="z">초점 이동 하는 z 절대 좌표.</param>
        public override void JumpAbsZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ = z;

            int posZ =  Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

            if (type == eFunctionType.COMMAND)
            {
                // Command mode applies the defocus at once, while list mode stores it into the
                // current list to run in sequence with the other list commands.
                RTC5Wrap.n_set_defocus(m_deviceNo, posZ);
            }
            else
            {
                RTC5Wrap.n_set_defocus_list(m_deviceNo, posZ);
            }
        }

        /// <summary>
        /// 스캐너의 초점을 상대 좌표로 설정하는 값.
        /// </summary>
        /// <param name="z">초점 이동 하는 z 상대 좌표.</param>
        public override void JumpRelZ(double z, eFunctionType type = eFunctionType.COMMAND)
        {
            CommandPosZ += z;

            // The relative Z move still sends the accumulated absolute Z, since both defocus calls
            // take the full value rather than an offset.
            int posZ = Convert.ToInt32(CommandPosZ * m_ScaleZFactor);

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_set_defocus(m_deviceNo, posZ);
            }
            else
            {
                RTC5Wrap.n_set_defocus_list(m_deviceNo, posZ);
            }
        }

        /// <summary>
        /// 스캐너의 현재 XY 위치값을 읽어오는 함수.
        /// </summary>
        /// <param name="x">
        /// 스캐너의 현재 X 위치값을 읽어옴.
        /// </param>
        /// <param name="y">
        /// 스캐너의 현재 Y 위치값을 읽어옴.
        /// </param>
        public override void GetXYPos(out double x, out double y)
        {
            if (m_UseEncoderFeedbackMode == true)
            {
                // m_PrimaryHeadNo에 입력한 HeadNO 의 Encoder 선택뒤 확인
                RTC5Wrap.n_control_command(m_deviceNo, m_PrimaryHeadNo, 1, 1281);
                int EncoderX = RTC5Wrap.n_get_value(m_deviceNo, 1);
                // m_PrimaryHeadNo에 입력한 HeadNO 의 Encoder 선택뒤 확인
                RTC5Wrap.n_control_command(m_deviceNo, m_PrimaryHeadNo, 2, 1281);
                int EncoderY = RTC5Wrap.n_get_value(m_deviceNo, 2);

                // The encoder counts are overwritten in place by the transform through the
                // uploaded table, selected with mode 0 for XY; the returned code is not checked,
                // so a failed transform still yields a position.
                RTC5Wrap.transform(ref EncoderX, ref EncoderY, m_coordinationTransformPtr, 0);

                // Integer encoder counts are divided by the XY scale factor to give field units,
                // the inverse of the scaling used when commanding jumps and marks.
                x = EncoderX / m_ScaleXYFactor;
                y = EncoderY / m_ScaleXYFactor;
            }
            else
            {
                x = CommandPosX;
                y = CommandPosY;
            }
        }

        /// <summary>
        /// 스캐너의 현재 Z 위치값을 읽어오는 함수.
        /// </summary>
        /// <param name="z">현재 Z 위치값을 리턴함.</param>
        public override void GetZPos(out double z)
        {
            if (m_UseEncoderFeedbackMode == true)
            {
                // Z축 Encoder 선택뒤 확인
                RTC5Wrap.n_control_command(m_deviceNo, 2, 1, 1281);
                int[] EncoderZ = new int[2];
                EncoderZ[0] = RTC5Wrap.n_get_value(m_deviceNo, 4);
                EncoderZ[1] = 0;



                // The Z count goes in as the first slot with the second slot zeroed, and transform
                // mode 1 selects the Z path of the coordinate table.
                RTC5Wrap.transform(ref EncoderZ[0], ref EncoderZ[1], m_coordinationTransformPtr, 1);

                // The transformed Z value is divided by 16 with integer division before scaling,
                // so any remainder below 16 counts is dropped; for example 1615 becomes 100 before
                // the division by the Z scale factor.
                z = (EncoderZ[0] / 16) / m_ScaleZFactor;
            }
            else
            {
                z = CommandPosZ;
            }

        }

        /// <summary>
        /// Analog Out을 기입하여 Port를 작동하는 함수(0 ~ 10000) 0 ~ 3 Port;
        /// -value값을 하면 Port 동작 정지.
        /// [Port default가 0V - 비우기버튼, 5 - 6V - Gas Controll(공압) 10V - AutoFlowGas, Dispensor]
        /// </summary>
        public override void WriteDA(uint portNo, float value, eFunctionType type = eFunctionType.COMMAND)
        {
            // A negative value gives 0, which stops the port.
            uint data = value < 0 ? 0 : (uint)(value * 4095 / 10000); // 10,000 -> 4095 으로 맵핑함

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_write_da_x(m_deviceNo, portNo, data);
            }
            else
            {
                RTC5Wrap.n_write_da_x_list(m_deviceNo, portNo, data);
            }
        }

        /// <summary>
        ///   인코더의 현재 값을 읽어오는 함수.
        /// </summary>
        /// <param name="rotateMode">
        /// 로테이팅 값.
        /// </param>
        /// <param name="encoderX">
        /// 스캐너의 현재 X 인코더 값을 읽어옴.
        /// </param>
        /// <param name="encoderY">
        /// 스캐너의 현재 Y 인코더 값을 읽어옴.
        /// </param>
        public override void GetEncoder(out double encoderX, out double encoderY, bool rotateMode = false)
        {
            int encoderXTemp, encoderYTemp;

            RTC5Wrap.n_get_encoder(m_deviceNo, out encoderXTemp, out encoderYTemp);

            // Raw counts are divided by 1000 and multiplied by the configured resolution, so 5000
            // counts at a resolution of 2 give 10. A zero resolution reports 0 rather than
            // dividing.
            if (m_MarkingOnTheFlyEncoderResolutionX != 0)
                encoderX = encoderXTemp / 1000.0f * m_MarkingOnTheFlyEncoderResolutionX;
            else
                encoderX = 0;

            if (m_MarkingOnTheFlyEncoderResolutionY != 0)
                encoderY = encoderYTemp / 1000.0f * m_MarkingOnTheFlyEncoderResolutionY;
            else
                encoderY = 0;

            // Rotate mode replaces the linear results with degrees: counts × 360 / counts per
            // turn, so 1000 counts at 4000 per turn give 90.
            if (rotateMode == true)
            {
                if (m_MarkingOnTheFlyEncoderResolutionRotate != 0)
                {
                    encoderX = encoderXTemp * 360f / m_MarkingOnTheFlyEncoderResolutionRotate;
                    encoderY = encoderYTemp * 360f / m_MarkingOnTheFlyEncoderResolutionRotate;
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
            return RTC5Wrap.n_get_marking_info(m_deviceNo);
        }

        public override uint GetStartStopInfo()
        {
            return RTC5Wrap.n_get_startstop_info(m_deviceNo);
        }

        /// <summary>
        /// active encoder 위치의 저장.
        /// </summary>
        /// <param name="pos"> 
        /// Position
        /// </param>
        public override void StoreEncoder(uint pos)
        {
            RTC5Wrap.n_store_encoder(m_deviceNo, pos);
        }

        /// <summary>
        /// 저장 된 인코더 위치 읽기.
        /// </summary>
        public override void ReadEncoder(out double encoder0_0, out double encoder1_0, out double encoder0_1, out double encoder1_1, bool rotateMode = false)
        {
            int temp0_0, temp1_0, temp0_1, temp1_1;
            RTC5Wrap.n_read_encoder(m_deviceNo, out temp0_0, out temp1_0, out temp0_1, out temp1_1);

            if (m_MarkingOnTheFlyEncoderResolutionX != 0)
            {
                encoder0_0 = (temp0_0 / 1000.0f) * m_MarkingOnTheFlyEncoderResolutionX;
                encoder0_1 = (temp0_1 / 1000.0f) * m_MarkingOnTheFlyEncoderResolutionX;
            }
            else
            {
                encoder0_0 = 0;
                encoder0_1 = 0;
            }

            if (m_MarkingOnTheFlyEncoderResolutionY != 0)
            {
                encoder1_0 = (temp1_0 / 1000.0f) * m_MarkingOnTheFlyEncoderResolutionY;
                encoder1_1 = (temp1_1 / 1000.0f) * m_MarkingOnTheFlyEncoderResolutionY;
            }
            else
            {
                encoder1_0 = 0;
                encoder1_1 = 0;
            }

            // Unlike the linear branches, rotate mode here does not check for a zero rotate
            // resolution, so a zero value gives infinity or NaN instead of 0.
            if (rotateMode == true)
            {
                encoder0_0 = (temp0_0 * 360f) / m_MarkingOnTheFlyEncoderResolutionRotate;
                encoder1_0 = (temp1_0 * 360f) / m_MarkingOnTheFlyEncoderResolutionRotate;
                encoder0_1 = (temp0_1 * 360f) / m_MarkingOnTheFlyEncoderResolutionRotate;
                encoder1_1 = (temp1_1 * 360f) / m_MarkingOnTheFlyEncoderResolutionRotate;
            }
        }

        /// <summary>
        /// Wait Until Encoder X Until the position of the X encoder stops.
        /// </summary>
        public override void WaitForEncoderX(double position)
        {
            if (m_MarkingOnTheFlyEncoderResolutionX == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            // The target position is turned back into raw counts with the inverse of the
            // GetEncoder scale, position × 1000 / resolution, so 10 at a resolution of 2 waits for
            // 5000 counts. Encoder 0 is X and encoder 1 is Y.
            int posX = Convert.ToInt32(position * 1000.0f / m_MarkingOnTheFlyEncoderResolutionX);
            RTC5Wrap.n_wait_for_encoder(m_deviceNo, posX, 0);
        }

        /// <summary>
        /// Wait Until Encoder Y Until the position of the Y encoder stops.
        /// </summary>
        public override void WaitForEncoderY(double position)
        {
            if (m_MarkingOnTheFlyEncoderResolutionY == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int posY = Convert.ToInt32(position * 1000.0f / m_MarkingOnTheFlyEncoderResolutionY);
            RTC5Wrap.n_wait_for_encoder(m_deviceNo, posY, 1);
        }

        /// <summary>
        /// Wait Until Encoder Rotate X Until the rotate of the rotate encoder stops.
        /// </summary>
        public override void WaitForEncoderRotateX(double angle)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            // The angle is converted to counts as angle / 360 × counts per turn, so 90 degrees at
            // 4000 per turn gives 1000. The rotate waits still pass encoder 0 or 1 as their
            // channel.
            int rotation = Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            RTC5Wrap.n_wait_for_encoder(m_deviceNo, rotation, 0);
        }

        /// <summary>
        /// Wait Until Encoder Rotate Y Until the rotate of the rotate encoder stops.
        /// </summary>
        public override void WaitForEncoderRotateY(double angle)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int rotation = Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            RTC5Wrap.n_wait_for_encoder(m_deviceNo, rotation, 1);
        }

        /// <summary>
        /// Wait Until Encoder Rotate X Mode Until the rotate of the rotate encoder stops.
        /// </summary>
        public override void WaitForEncoderRotateXMode(double angle, eEncoderWaitThroughMode mode)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int rotation = Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            RTC5Wrap.n_wait_for_encoder_mode(m_deviceNo, rotation, 0, (int)mode);
        }

        /// <summary>
        /// Wait Until Encoder Rotate Y Mode Until the rotate of the rotate encoder stops.
        /// </summary>
        public override void WaitForEncoderRotateYMode(double angle, eEncoderWaitThroughMode mode)
        {
            if (m_MarkingOnTheFlyEncoderResolutionRotate == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int rotation = Convert.ToInt32(angle / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            RTC5Wrap.n_wait_for_encoder_mode(m_deviceNo, rotation, 1, (int)mode);
        }

        /// <summary>
        /// Wait Until Encoder X Mode Until the position of the X encoder stops.
        /// </summary>
        public override void WaitForEncoderXMode(double position, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = m_MarkingOnTheFlyEncoderResolutionX;

            if (encoderResolution == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int posX = Convert.ToInt32(position * 1000.0f / encoderResolution);
            RTC5Wrap.n_wait_for_encoder_mode(m_deviceNo, posX, 0, (int)mode);
        }

        /// <summary>
        /// Wait Until Encoder Y Mode Until the position of the Y encoder stops.
        /// </summary>
        public override void WaitForEncoderYMode(double position, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = m_MarkingOnTheFlyEncoderResolutionY;

            if (encoderResolution == 0)
            {
                throw new DivideByZeroException("Encoder resolution value is 0");
            }
            int posY = Convert.ToInt32(position * 1000.0f / encoderResolution);
            RTC5Wrap.n_wait_for_encoder_mode(m_deviceNo, posY, 1, (int)mode);
        }

        /// <summary>
        /// Wait Until Encoder Mode Until the position of the encoder position stops.
        /// </summary>
        public override void WaitForEncoderMode(double position, uint encoderNo, eEncoderWaitThroughMode mode)
        {
            double encoderResolution = 0;

            // Only encoder numbers 0 and 1 are accepted, since only X and Y resolutions exist to
            // scale with.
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
            int pos = Convert.ToInt32(position * 1000.0f / encoderResolution);
            RTC5Wrap.n_wait_for_encoder_mode(m_deviceNo, pos, encoderNo, (int)mode);
        }

        /// <summary>
        /// Wait Until Encoder Range Until the position of the X,Y encoder stops.
        /// </summary>
        public override void WaitForEncoderRange(double minX, double maxX, double minY, double maxY)
        {
            // There is no zero check here: a zero resolution makes the division infinite and
            // Convert.ToInt32 throws OverflowException before the clamp is reached.
            int minEncX = Convert.ToInt32(minX * 1000.0f / m_MarkingOnTheFlyEncoderResolutionX);
            int maxEncX = Convert.ToInt32(maxX * 1000.0f / m_MarkingOnTheFlyEncoderResolutionX);
            int minEncY = Convert.ToInt32(minY * 1000.0f / m_MarkingOnTheFlyEncoderResolutionY);
            int maxEncY = Convert.ToInt32(maxY * 1000.0f / m_MarkingOnTheFlyEncoderResolutionY);

            // The clamp bounds equal the full int range, so it leaves every int unchanged, and
            // out-of-range doubles already throw in Convert.ToInt32 above.
            minEncX = CutValue(minEncX, int.MinValue, int.MaxValue);
            maxEncX = CutValue(maxEncX, int.MinValue, int.MaxValue);
            minEncY = CutValue(minEncY, int.MinValue, int.MaxValue);
            maxEncY = CutValue(maxEncY, int.MinValue, int.MaxValue);

            RTC5Wrap.n_wait_for_encoder_in_range(m_deviceNo, minEncX, maxEncX, minEncY, maxEncY);
        }

        /// <summary>
        /// Wait Until Encoder Rotate Range Until the position of the Rotate encoder stops.
        /// </summary>
        public override void WaitForEncoderRotateRange(double minX, double maxX, double minY, double maxY)
        {
            int minRotX = Convert.ToInt32(minX / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            int maxRotX = Convert.ToInt32(maxX / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            int minRotY = Convert.ToInt32(minY / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);
            int maxRotY = Convert.ToInt32(maxY / 360.0 * m_MarkingOnTheFlyEncoderResolutionRotate);

            minRotX = CutValue(minRotX, int.MinValue, int.MaxValue);
            maxRotX = CutValue(maxRotX, int.MinValue, int.MaxValue);
            minRotY = CutValue(minRotY, int.MinValue, int.MaxValue);
            maxRotY = CutValue(maxRotY, int.MinValue, int.MaxValue);

            RTC5Wrap.n_wait_for_encoder_in_range(m_deviceNo, minRotX, maxRotX, minRotY, maxRotY);
        }

        /// <summary>
        /// 인코더의 분해능 설정.
        /// </summary>
        public override void SetFlyX(double encoderResolution)
        {
            // The resolution is scaled to card bits per count: resolution × XY scale / 1000. A
            // result of 0 is let through to switch the axis off, while any nonzero magnitude must
            // lie between 1/256 and 16000.
            double n_encoder_x = encoderResolution * m_ScaleXYFactor / 1000.0f;
            if (n_encoder_x != 0)
            {
                if (Math.Abs(n_encoder_x) < 0.00390625 || Math.Abs(n_encoder_x) > 16000)
                {
                    throw new ArgumentOutOfRangeException(nameof(encoderResolution));
                }
            }
            RTC5Wrap.n_set_fly_x(m_deviceNo, n_encoder_x);
        }

        /// <summary>
        /// Encoder Y Axis Resolution.
        /// </summary>
        public override void SetFlyY(double encoderResolution)
        {
            double n_encoder_y = encoderResolution * m_ScaleXYFactor / 1000.0f;
            if (n_encoder_y != 0)
            {
                if (Math.Abs(n_encoder_y) < 0.00390625 || Math.Abs(n_encoder_y) > 16000)
                {
                    throw new ArgumentOutOfRangeException(nameof(encoderResolution));
                }
            }
            RTC5Wrap.n_set_fly_y(m_deviceNo, n_encoder_y);
        }

        /// <summary>
        /// Set The Rotate center.
        /// </summary>
        /// <param name="posX">
        /// Default value 0
        /// </param>
        /// <param name="posY">
        /// Default value 0
        /// </param>
        /// <param name="type">
        /// Default value eFunctionType.COMMAND
        /// </param>
        public override void SetRotateCenter(double posX, double posY, eFunctionType type = eFunctionType.COMMAND)
        {
            int posX1 = Convert.ToInt32(posX * m_ScaleXYFactor);
            int posY1 = Convert.ToInt32(posY * m_ScaleXYFactor);

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_set_rot_center(m_deviceNo, posX1, posY1);
            }
            else
            {
                RTC5Wrap.n_set_rot_center_list(m_deviceNo, posX1, posY1);
            }
        }

        /// <summary>
        /// Set Fly Rotation Resolution.
        /// </summary>
        public override void SetFlyRotate(double encoderResolution)
        {
            // The rotation resolution is passed unscaled, unlike the linear fly factors.
            RTC5Wrap.n_set_fly_rot(m_deviceNo, encoderResolution);
        }

        /// <summary>
        /// Set or Clear Position Compensation on the Fly.
        /// </summary>
        public override void SetFlyRotatePos(double encoderResolution)
        {
            RTC5Wrap.n_set_fly_rot_pos(m_deviceNo, encoderResolution);
        }

        /// <summary>
        /// Activate fly mode for X and Y encoders.
        /// </summary>
        public override void ActivateFlyXY(double encoderResolutionX, double encoderResolutionY)
        {
            double n_encoder_x = encoderResolutionX * m_ScaleXYFactor / 1000.0f;
            double n_encoder_y = encoderResolutionY * m_ScaleXYFactor / 1000.0f;

            // X and Y are checked in turn with the same 1/256 to 16000 window, so the first axis
            // out of range throws before anything is sent to the card.
            if (n_encoder_x != 0)
            {
                if (Math.Abs(n_encoder_x) < 0.00390625 || Math.Abs(n_encoder_x) > 16000)
                {
                    throw new ArgumentOutOfRangeException("encoderResolution");
                }
            }

            if (n_encoder_y != 0)
            {
                if (Math.Abs(n_encoder_y) < 0.00390625 || Math.Abs(n_encoder_y) > 16000)
                {
                    throw new ArgumentOutOfRangeException("encoderResolution");
                }
            }
            RTC5Wrap.n_activate_fly_xy(m_deviceNo, n_encoder_x, n_encoder_y);
        }

        public override void ActivateFly1Axis(int axis, int mode, double scale, int offset)
        {
        }

        /// <summary>
        /// 인코더가 Return 하는 값.
        /// </summary>
        public override void Fly_Return(double x, double y)
        {
            CommandPosX = x;
            CommandPosY = y;
            // CommandPosX and CommandPosY are set to the return point so that later relative moves
            // start from it.
            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            RTC5Wrap.n_fly_return(m_deviceNo, posX, posY);
        }

        /// <summary>
        /// Move the scanner to a defined parkng positing. This position is defined by three NameParameters and Used as a default position.
        /// </summary>
        /// <param name="type">
        /// When  typeVirtualImage If the specified parking position is outside the valid mrking field range (and re distortion correction is used),
        ///	the actual parking position is the closest pint to the barrel-shaped margin of hte actual field.
        ///	However, the park position value z the original position.
        ///
        /// When TypeActualPosition The actual parking position is the specified positive.
        /// </param>
        public override void ParkPosition(double posX, double posY, eParkType type = eParkType.VirtualImage)
        {
            int posX1 = Convert.ToInt32(posX * m_ScaleXYFactor);
            int posY1 = Convert.ToInt32(posY * m_ScaleXYFactor);

            RTC5Wrap.n_park_position(m_deviceNo, (uint)type, posX1, posY1);
        }

        /// <summary>
        /// Move to the defined parking posion that defined by the NPark position positing.
        /// </summary>
        /// <param name="type">
        /// TypeVirtualImageMove to the parking point within the undistorted virtual field ; that is the original field size without correction.

        //   When a distortion correction is used, the real position does not necessarily coincide with the original specified
        //   position. Even if an extreme point is used, it is possible that the real position is outside the valid marking
        //   field range and therefore not reachable. The position is then set to the nearest possible position

        //   When no distortion correction is used, in virtual mode, the coordinates given in NPark position and YPark
        //   position represent the real marking field and no difference between virtual and real field occurs.

        /// 
        /// TypeActualPositionMove to the real parking position. 
        /// </param>
        public override void ParkReturn(double posX, double posY, eParkType type = eParkType.VirtualImage)
        {
            int posX1 = Convert.ToInt32(posX * m_ScaleXYFactor);
            int posY1 = Convert.ToInt32(posY * m_ScaleXYFactor);

            RTC5Wrap.n_park_return(m_deviceNo, (uint)type, posX1, posY1);
        }

        /// <summary>
        /// 2D Encoder  값
        /// </summary>
        /// <param name="offsetX">
        /// Default value 0
        /// </param>
        /// <param name="offsetY">
        /// Default value 0
        /// </param>
        public override void InitFly2D(int offsetX = 0, int offsetY = 0)
        {
            RTC5Wrap.n_init_fly_2d(m_deviceNo, offsetX, offsetY);
        }

        /// <summary>
        /// ENCODER 값 Simulate 함수.
        /// </summary>
        /// <param name="EncoderNo">
        /// encoder Number
        /// </param>
        public override void SimulateEncoder(uint EncoderNo)
        {
            RTC5Wrap.n_simulate_encoder(m_deviceNo, EncoderNo);
        }

        /// <summary>
        /// Program Control Mode 설정.
        /// </summary>
        public override void SetControlMode(uint mode)
        {
            RTC5Wrap.n_set_control_mode(m_deviceNo, mode);
        }

        /// <summary>
        /// Laser On/Off Delay 설정.(Laser 동작 지연 시간 설정)
        /// </summary>
        /// <param name="laserOnDelay">
        /// 지연시간(us)
        /// </param>
        /// <param name="laserOffDelay">
        /// 지연시간(us)
        /// </param>
        public override void SetLaesrDelay(int laserOnDelay, uint laserOffDelay)
        {
            // Delays in µs are converted to 0.5 µs card steps, so 10 µs gives 20. The laser on
            // delay is signed, so a negative value is allowed to pass.
            RTC5Wrap.n_set_laser_delays(m_deviceNo, Convert.ToInt32(laserOnDelay / 0.5), Convert.ToUInt32(laserOffDelay / 0.5));
        }

        /// <summary>
        /// Scanner Jump, mark, arc Delay Setting. (Scanner Jump, Mark 지연 시간 설정)
        /// </summary>
        public override void SetScannerDelay(uint jumpDelay, uint markDelay, uint arcDelay)
        {
            // Delays in µs are converted to 10 µs card steps with rounding, so 105 µs gives 10
            // (round half to even) and 106 gives 11.
            RTC5Wrap.n_set_scanner_delays(m_deviceNo, Convert.ToUInt32(jumpDelay / 10.0), Convert.ToUInt32(markDelay / 10.0), Convert.ToUInt32(arcDelay / 10.0));
        }

        /// <summary>
        /// Set Scanner jump speed Control.
        /// </summary>
        public override void SetJumpSpeedCtrl(double speed)
        {
            // Speed in units per second is scaled to bits per millisecond: speed × XY scale /
            // 1000, so 1000 at a scale of 100 gives 100.
            double jumpSpeed = speed * m_ScaleXYFactor / 1000.0f;
            RTC5Wrap.n_set_jump_speed_ctrl(m_deviceNo, jumpSpeed);
        }

        /// <summary>
        /// Set Scanner jump speed. (Scanner Jump Speed 설정)
        /// </summary>
        public override void SetJumpSpeed(double speed)
        {
            double jumpSpeed = speed * m_ScaleXYFactor / 1000.0f;
            RTC5Wrap.n_set_jump_speed(m_deviceNo, jumpSpeed);
        }

        /// <summary>
        /// Specifies the relation between laser on and  laser off
        /// </summary>
        /// <param name="speed">
        ///  mm/sec
        /// </param>
        public override void SetMarkSpeed(double speed)
        {
            double markSpeed = speed * m_ScaleXYFactor / 1000.0f;

            RTC5Wrap.n_set_mark_speed(m_deviceNo, markSpeed);
        }

        /// <summary>
        /// Listing 방식의 시작 할 Memory 주소 설정하는 함수.
        /// </summary>
        public override void SetStartList(eListNo no)
        {
            RTC5Wrap.n_set_start_list(this.m_deviceNo, Convert.ToUInt32(no));
        }

        /// <summary>
        /// 해당 스캐너의 List (1or2)를 직접적으로 리스트 파일(*.rbf, *.hex)로 부터 불러옴
        /// </summary>
        public override uint LoadList(eListNo no)
        {
            return (RTC5Wrap.n_load_list(this.m_deviceNo, Convert.ToUInt32(no), 0));
        }

        /// <summary>
        /// Listing 방식의 끝을 탐지하는 함수.
        /// </summary>
        public override void SetEndList()
        {
            RTC5Wrap.n_set_end_of_list(m_deviceNo);
        }

        /// <summary>
        /// 해당 스캐너의 List (1or2)를 작동하는 함수.
        /// </summary>
        public override void ExecuteList(eListNo no)
        {
            RTC5Wrap.n_execute_list(m_deviceNo, Convert.ToUInt32(no));
        }

        /// <summary>
        /// 무한 반복 Loop_LIST를 수행하는 함수.
        /// </summary>
        public override void StartLoop()
        {
            RTC5Wrap.n_start_loop(m_deviceNo);
        }

        public override void QuitLoop()
        {
            RTC5Wrap.n_quit_loop(m_deviceNo);
        }

        public override void AutoChange()
        {
            RTC5Wrap.n_auto_change(m_deviceNo);
        }

        /// <summary>
        /// 현재의 스캐너의 상태를 체크하는 함수(busy(true) or not busy(false)).
        /// </summary>
        /// <returns>
        /// 스캐너가 동작 중이면 <b>true</b>
        /// </returns>
        public override bool GetBusyStatus()
        {
            uint busy, pos;
            RTC5Wrap.n_get_status(m_deviceNo, out busy, out pos);
            // Any nonzero busy word counts as busy; the list position output is discarded.
            if (busy != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 현재 동작 중인 스캐너를 강제로 정지 시키는 함수.
        /// </summary>
        public override void StopExecution()
        {
            RTC5Wrap.n_stop_execution(m_deviceNo);
        }

        /// <summary>
        /// RTC5 버전 정보.
        /// </summary>
        public override uint GetRTCVersion()
        {
            return RTC5Wrap.n_get_rtc_version(this.m_deviceNo);
        }

        /// <summary>
        /// RTC.cs 버전 정보.
        /// </summary>
        public override uint GetDLLVersion()
        {
            return RTC5Wrap.get_dll_version();
        }

        /// <summary>
        /// 레이저 프레임 레이저 펄스 폭 펄스 폭 및 기타 타이밍 값 설정.
        /// </summary>
        public override void SetLaserTiming(uint periodHz, double laser1PulseWidthUs, double laser2PulseWidthUs)
        {
            // Each period and width is scaled to card ticks: the half period is 32,000,000 /
            // periodHz, so 20,000 Hz gives 1600, and each pulse width is multiplied by 64, so 2.5
            // µs gives 160. A periodHz of 0 makes the division infinite before the cast, so
            // callers must pass a nonzero frequency.
            uint
                half_period = (uint)((32.0 / (double)periodHz) * 1000000),
                laser1pw = (uint)(laser1PulseWidthUs * 64),
                laser2pw = (uint)(laser2PulseWidthUs * 64);
            RTC5Wrap.n_set_laser_timing(m_deviceNo, half_period, laser1pw, laser2pw, 1);
        }

        /// <summary>
        /// Output on X1 (PORT_1) the laser on signal and on X2 (PORT_2) the laser off signal.
        /// Output on X9 (PORT_9) the laser pulse train.
        /// </summary>
        /// <param name="periodHz">
        /// Period Value(Hz) - if the end frequency value is over 500(Hz) value, the laser pulse value is occurred.
        /// </param>
        /// <param name="laserPulseLength">
        /// Laser Pulse Width value.
        /// </param>
        public override void SetLaserPulse(uint periodHz, uint laserPulseLength)
        {
            uint
                half_period = (uint)((32.0 / (double)periodHz) * 1000000),
                pulse_length = laserPulseLength * 64;
            RTC5Wrap.n_set_laser_pulses(m_deviceNo, half_period, pulse_length);
        }

        /// <summary>
        /// Change the clock pulse parameters with the next tools.
        /// </summary>
        /// <param name="periodHz">
        /// Period Value(Hz) - if the end frequency value is over 500(Hz) value, the laser pulse value is occurred.
        /// </param>
        /// <param name="laserPulseLength">
        /// Laser Pulse Width value.
        /// </param>
        public override void SetLaserPulseCtrl(uint periodHz, uint laserPulseLength)
        {
            uint
                half_period = (uint)((32.0 / (double)periodHz) * 1000000),
                pulse_length = laserPulseLength * 64;
            RTC5Wrap.n_set_laser_pulses_ctrl(m_deviceNo, half_period, pulse_length);
        }

        /// <summary>
        /// 레이저의 대기모드에서의 펄스 주기 및 펄스 폭의 기간을 설정하는 함수.
        /// </summary>
        /// <param name="periodHz">
        /// 펄스 주기값 .
        /// </param>
        /// <param name="laserPulseWidthUs">
        /// 펄스 주기 폭.
        /// </param>
        public override void SetStandby(uint periodHz, uint laserPulseWidthUs)
        {
            uint
                half_period = (uint)((32.0 / (double)periodHz) * 1000000),
                pulse_length = laserPulseWidthUs * 64;

            RTC5Wrap.n_set_standby(m_deviceNo, half_period, pulse_length);
        }

        /// <summary>
        /// 레이저 마킹 모드를 설정하는 함수.
        /// </summary>
        /// <param name="mode">
        /// 모드 선택 값.
        /// 기능 : Default.
        /// -------------------------------------------------------------------------------------------------------
        /// eLaserMode.LOW               Low: 레이저 출력 낮은 상태의 OFF 상태.
        /// eLaserMode.HIGH              High : 레이저 출력 높은 상태의 ON 상태.
        /// eLaserMode.YAG_1             Yag Regular mode with Schutts Yag Q-Switch.
        /// eLaserMode.YAG_2             Yag Regular mode with IMPI Q-Switch.
        /// eLaserMode.CO2               CO2 laser with IPG laser source.
        /// eLaserMode.YAG_3             Yag Precise  mode with Schutts Yag Q-Switch.
        /// eLaserMode.YAG_PRECISE_2     Yag Precise  mode with IMPI Q-Switch.
        /// eLaserMode.YAG_PRECISE_3     Yag Precise  mode with antiphase laser signals.
        /// eLaserMode.YVO4              Yag Regular mode with IPG-type Q-Switch.
        /// eLaserMode.ID                Descripts the IDPulsed Laser Source (GSI signaling)
        /// eLaserMode.CO2_ELECTRODE     CO2 laser via PWM on X9 (PORT_9). Period time remaining laser off.
        /// eLaserMode.CO2_EXTENDED      CO2 laser with IPG laser source. additional pulse with for approaching the definition.
        /// eLaserMode.CO2_EXTENDED_2    CO2 laser with IPG laser source. additional pulse with for approaching the end position.
        /// eLaserMode.YAG_4             Yag regular mode with antiphase laser signals.
        /// eLaserMode.CO2_ALPHALAS      CO2 laser IPG type AlphaLas Laserystem.
        /// eLaserMode.CO2_ALPHALAS_2    CO2 laser IPG type AlphaLas Laserystem. jump.
        /// </param>
        public override void SetLaserMode(eLaserMode mode)
        {
            RTC5Wrap.n_set_laser_mode(m_deviceNo, (uint)mode);
        }

        /// <summary>
        /// 레이저 모드의 출력을 설정 하는 함수.
        /// ex) mode = 1 : X8(PORT_8) = Laser ON, X7(PORT_7) = Laser OFF.
        /// </summary>
        /// <param name="ctrl">
        /// 모드 선택 값.
        /// 기능 :  X7(PORT_7) and X8(PORT_8) laser on signals
        /// </param>
        public override void SetLaserControl(uint ctrl)
        {
            RTC5Wrap.n_set_laser_control(m_deviceNo, ctrl);
        }

        /// <summary>
        /// 이번호는 실제 몇 M Hz의 clock 샘플을 따로 RTC 몇번 단위로 기록 해야 시간을 주기적으로 갱신하는 레이저 펄스 걸어서 사용하느냐 시키는 역할.
        /// </summary>
        /// <param name="width">
        /// 펄스 폭
        /// </param>
        public override void SetFirstPulseKiller(uint width)
        {
            uint pulse = width * 64;

            RTC5Wrap.n_set_firstpulse_killer(m_deviceNo, pulse);
        }

        #region 마킹 영역좌표 확인용 Laser ON

        /// <summary>
        /// Turns on the laser.
        /// </summary>
        public override void LaserSignalOn()
        {
            RTC5Wrap.n_laser_signal_on(m_deviceNo);
        }

        /// <summary>
        /// Turns off Laser.
        /// </summary>
        public override void LaserSignalOff()
        {
            RTC5Wrap.n_laser_signal_off(m_deviceNo);
        }

        /// <summary>
        /// Step value in increments of 100 µs.
        /// </summary>
        /// <param name="interval">
        /// Delay Value(Value Input ex)1 = 100µs)
        /// </param>
        public override void LaserOnList(double interval)
        {
            // The interval is multiplied by 100 before the cast, so fractions below 0.01 are
            // truncated to 0.
            uint delay1 = (uint)(interval * 100);

            RTC5Wrap.n_laser_on_list(m_deviceNo, delay1);
        }

        /// <summary>
        /// Step value in increments of 100 µs. If the value would exceed the limit, it is set to the maximum value.
        /// </summary>
        /// <param name="delay">
        /// Delay Value(Value Input ex)1 = 100µs)
        /// </param>
        public override void LongDelay(uint delay)
        {
            // delay × 100 is computed in uint and wraps silently for delays above about 42.9
            // million.
            uint delay1 = delay * 100;

            RTC5Wrap.n_long_delay(m_deviceNo, delay1);
        }
        #endregion

        /// <summary>
        /// Set the scanner Rotation angle. Angle in rad, counter-clockwise.
        /// </summary>
        /// <param name="angle">
        ///Angle in rad. Counter-Clockwise. 
        ///Default Value 0
        /// </param>
        /// <param name="atOnce">
        /// 0: only set the  angle and does not tansform the current actual position.
        /// 1: change when the next tool is used an jump or mark Tansformation(Actual Transformation at each marking)
        /// Default Value 1
        /// </param>
        /// <param name="type">Default Value eFunctionType.COMMAND</param>
        public override void SetAngle(double angle, uint atOnce, eFunctionType type = eFunctionType.COMMAND)
        {
            if(type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_set_angle(m_deviceNo, m_PrimaryHeadNo, angle, atOnce);
            }
            else
            {
                RTC5Wrap.n_set_angle_list(this.m_deviceNo, m_PrimaryHeadNo, angle, atOnce);
            }
        }

        /// <summary>
        /// 스캐너의 Offset-Mode 값 설정.
        /// </summary>
        /// <param name="atOnce">
        /// 0 : only set the offset and does not transform the current actual posision.
        /// 1 : change when the next tool is used an jump or mark. actual transformation at each makring.
        /// </param>
        public override void SetOffset(double offsetX, double offsetY, uint atOnce, eFunctionType type = eFunctionType.COMMAND)
        {
            int posX1 = Convert.ToInt32(offsetX * m_ScaleXYFactor);
            int posY1 = Convert.ToInt32(offsetY * m_ScaleXYFactor);

            if (type == eFunctionType.COMMAND)
            {
                RTC5Wrap.n_set_offset(m_deviceNo, m_PrimaryHeadNo, posX1, posY1, atOnce);
            }
            else
            {
                RTC5Wrap.n_set_offset_list(m_deviceNo, m_PrimaryHeadNo, posX1, posY1, atOnce);
            }
        }

        /// <summary>
        /// 레이저 Disable(실제 레이져 스위치 Disable하는 함수).
        /// </summary>
        public override void DisableLaser()
        {
            RTC5Wrap.n_disable_laser(m_deviceNo);
        }

        /// <summary>
        /// 레이저 Enable(실제 레이져 스위치 Enable하는 함수).
        /// </summary>
        public override void EnableLaser()
        {
            RTC5Wrap.n_enable_laser(m_deviceNo);
        }
        public override void ParaLaserOnPulsesList(double period, uint pulses, float powerValue)
        {
            uint time = 0;
            // A negative period leaves the time at 0 instead of wrapping when cast to uint.
            if (period >= 0)
            {
                time = (uint)(period * 100);
            }
            // 0:100(PowerRatio * 40.95) -> 0: 4095으로 맵핑함
            UInt32 para_uint = (UInt32)(powerValue * 40.95);
            RTC5Wrap.n_para_laser_on_pulses_list(m_deviceNo, time, pulses, para_uint);
        }

        /// <summary>
        /// Parameterized version of mark_abs.
        /// 기능 : parameters are output on port 1 and port 3. 
        ///        This command does not take into account the recently set parameter value on the corresponding port. 
        ///        The actually set timing values govern this behavior.
        ///        of the laser output signal.
        /// </summary>
        /// <param name="x">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 마킹 좌표 X.
        /// </param>
        /// <param name="y">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 마킹 좌표 Y.
        /// </param>
        /// <param name="power">
        /// 0 - 100%.
        /// Output Analog Value 0,1(0% -100%), Default(0 ~ 10V)
        /// </param>
        public override void ParaMarkAbs(double x, double y, float power)
        {
            CommandPosX = x;
            CommandPosY = y;
            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            // 0:100(PowerRatio * 40.95) -> 0: 4095으로 맵핑함
            UInt32 para_uint = (UInt32)(power * 40.95);

            RTC5Wrap.n_para_mark_abs(m_deviceNo, posX, posY, para_uint);
        }

        /// <summary>
        /// Parametrized version of mark_rel.
        /// 기능 : parameters are output on port 1 and port 3. 
        ///        This command does not take into account the recently set parameter value on the corresponding port. 
        ///        The actually set timing values govern this behavior.
        ///        of the laser output signal.
        /// </summary>
        /// <param name="x">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 상대 마킹 좌표 X.
        /// </param>
        /// <param name="y">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 상대 마킹 좌표 Y.
        /// </param>
        /// <param name="power">
        /// 0 - 100%.
        /// Output Analog Value 0,1(0% -100%), Default(0 ~ 10V).
        /// </param>
        public override void ParaMarkRel(double x, double y, float power)
        {

            // 0:100(PowerRatio * 40.95) -> 0: 4095으로 맵핑함
            UInt32 para_uint = (UInt32)(power * 40.95);

            CommandPosX += x;
            CommandPosY += y;

            int posX = Convert.ToInt32(x * m_ScaleXYFactor);
            int posY = Convert.ToInt32(y * m_ScaleXYFactor);


            RTC5Wrap.n_para_mark_rel(m_deviceNo, posX, posY, para_uint);
        }

        /// <summary>
        /// Parameterized version of jump_abs.
        /// 기능 : parameters are output on port 1 and port 3. 
        ///        This command does not take into account the recently set parameter value on the corresponding port. 
        ///        The actually set timing values govern this behavior.
        ///        of the laser output signal.
        /// </summary>
        /// <param name="x">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 점프 좌표 X.
        /// </param>
        /// <param name="y">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 점프 좌표 Y.
        /// </param>
        /// <param name="power">
        /// 0 - 100%.
        /// Output Analog Value 0,1(0% -100%), Default(0 ~ 10V)
        /// </param>
        public override void ParaJumpAbs(double x, double y, float power)
        {

            CommandPosX = x;
            CommandPosY = y;

            int posX = Convert.ToInt32(CommandPosX * m_ScaleXYFactor);
            int posY = Convert.ToInt32(CommandPosY * m_ScaleXYFactor);

            // 0:100(PowerRatio * 40.95) -> 0: 4095으로 맵핑함
            UInt32 para_uint = (UInt32)(power * 40.95);

            RTC5Wrap.n_para_jump_abs(m_deviceNo, posX, posY, para_uint);
        }

        /// <summary>
        /// Parametrized version of jump_rel.
        /// 기능 : parameters are output on port 1 and port 3. 
        ///        This command does not take into account the recently set parameter value on the corresponding port. 
        ///        The actually set timing values govern this behavior.
        ///        of the laser output signal.
        /// </summary>
        /// <param name="x">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 상대 점프 좌표 X.
        /// </param>
        /// <param name="y">
        /// 0 - 65535 (bit), mapping of -10V to +10V.
        /// 상대 점프 좌표 Y.
        /// </param>
        /// <param name="power">
        /// 0 - 100%.
        /// Output Analog Value 0,1(0% -100%), Default(0 ~ 10V)
        /// </param>
        public override void ParaJumpRel(double x, double y, float power)
        {
            CommandPosX += x;
            CommandPosY += y;

            int posX = Convert.ToInt32(x * m_ScaleXYFactor);
            int posY = Convert.ToInt32(y * m_ScaleXYFactor);

            // 0:100(PowerRatio * 40.95) -> 0: 4095으로 맵핑함
            UInt32 para_uint = (UInt32)(power * 40.95);

            RTC5Wrap.n_para_jump_rel(m_deviceNo, posX, posY, para_uint);
        }

        /// <summary>
        /// 게이트로 이루어진 파형으로 설계한 마킹 파형을 세팅하는 함수.
        /// </summary>
        /// <param name="portNo">
        /// 포트 넘버.(PORT10, 12, 14를 이용해야함.) by RTC5
        /// </param>
        /// <param name="value">
        /// dio로 입력할 수치를 지정하기 위한 파라미터 값.
        /// </param>
        public override void SetVectorControl(uint portNo, uint value)
        {
            RTC5Wrap.n_set_vector_control(m_deviceNo, portNo, value);
        }

        /// <summary>
        /// 트리거 정지하는 함수.
        /// </summary>
        public override void StopTrigger()
        {
            RTC5Wrap.n_stop_trigger(m_deviceNo);
        }

        /// <summary>
        /// 트리거 세팅 및 주기 설정.
        /// </summary>
        /// <param name="period">
        /// trigger 주기(1 = 100us)[Ranger : None]
        /// </param>
        /// <param name="signal1">
        /// Measurement  Input 1 of Analogofn bits 0 to 3 of the RTC4 input f port 1.
        /// </param>
        /// <param name="signal2">
        /// Measurement Input 2 analog of bits 0 to 3 of the RTC4 f port 2.
        /// </param>
        /// <param name="signal3">
        /// Measurement Input 3 analog of bits 0 to 3 of the RTC4 input port 1 from input.
        /// </param>
        /// <param name="signal4">
        /// Measurement Input 4 analog of bits 0 to 3 of the RTC4 f port 1 input port.
        /// </param>
        public override void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2, eRecordSignal signal3, eRecordSignal signal4)
        {
            // The period is divided by 10 with integer division, so any value below 10 becomes 0
            // and the remainder is dropped, for example 25 becomes 2.
            uint trigger_period = period / 10;
            RTC5Wrap.n_set_trigger4(m_deviceNo, trigger_period, (uint)signal1, (uint)signal2, (uint)signal3, (uint)signal4);
        }

        /// <summary>
        /// 트리거 세팅 및 주기 설정.
        /// </summary>
        /// <param name="period">
        /// trigger 주기(1 = 100us)(Ranger : None)
        /// </param>
        /// <param name="signal1">
        /// Measurement  Input 1 of Analogofn bits 0 to 3 of the RTC4 input f port 1.
        /// </param>
        /// <param name="signal2">
        /// Measurement Input 2 analog of bits 0 to 3 of the RTC4 f port 2.
        /// </param>
        public override void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2)
        {

            uint trigger_period = period / 10;
            RTC5Wrap.n_set_trigger(m_deviceNo, trigger_period, (uint)signal1, (uint)signal2);
        }

        /// <summary>
        /// 2D Measurement
        /// </summary>
        /// <param name="busy">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="pos">
        /// 정확히 잘 모름.
        /// </param>
        public override void Measurement_status(out uint busy, out uint pos)
        {
            RTC5Wrap.n_measurement_status(m_deviceNo, out busy, out pos);

        }

        /// <summary>
        /// Plug-inoptions status 상태를 읽어오는 함수.
        /// </summary>
        /// <returns>
        /// 포트에 설정 값을 리턴.
        /// </returns>
        public override uint ReadStatus()
        {
            return RTC5Wrap.n_read_status(m_deviceNo);
        }

        /// <summary>
        /// medit에서 측정된 ST_pulse의 파형을 받아 오는 함수.
        /// </summary>
        /// <param name="channel">
        /// 채널(1or2)
        /// </param>
        /// <param name="number">
        /// 분석 주파수 파형 값(Hz).
        /// </param>
        /// <param name="data">
        /// 외부에서 호출한 Parameter에 리턴값을 보냄.
        /// </param>
        public override void GetWaveForm(uint channel, uint number, out int[] data)
        {
            // The output array is sized to the requested count, and that many values are copied
            // from the fixed 1024 × 1024 buffer, so a number above 1,048,576 throws
            // IndexOutOfRangeException during the copy.
            data = new int[number];

            // The whole buffer is cleared on each call, so samples the card does not write read
            // back as 0 rather than being left over from an earlier call.
            for (int i = 0; i < m_getWaveformPtr.Length; i++)
            {
                m_getWaveformPtr[i] = 0;
            }
            RTC5Wrap.n_get_waveform(m_deviceNo, channel, number, m_getWaveformPtr);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_getWaveformPtr[i];
            }
        }

        /// <summary>
        /// Wobbel Mode Setting
        /// </summary>
        /// <param name="wobbelEnable">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="transversal">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="longitudinal">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="frequency">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="shape">
        /// 정확히 잘 모름.
        /// </param>
        public override void SetWobbelMode(bool wobbelEnable, double transversal, double longitudinal, double frequency, int shape)
        {
            if (!wobbelEnable)
            {
                // When wobble is disabled the frequency is forced to 0, while the amplitudes and
                // shape are still passed through.
                frequency = 0.0;
            }

            // Amplitudes are scaled to card bits; a negative amplitude throws OverflowException in
            // Convert.ToUInt32.
            uint n_transversal1 = Convert.ToUInt32(transversal * m_ScaleXYFactor);
            uint n_longitudinal1 = Convert.ToUInt32(longitudinal * m_ScaleXYFactor);

            RTC5Wrap.n_set_wobbel_mode(m_deviceNo, n_transversal1, n_longitudinal1, frequency, shape);
        }

        /// <summary>
        /// Wobbel Setting Direction
        /// </summary>
        /// <param name="dX">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="dY">
        /// 정확히 잘 모름.
        /// </param>
        public override void SetWobbelDirection(int dX, int dY)
        {
            RTC5Wrap.n_set_wobbel_direction(m_deviceNo, dX, dY);
        }

        /// <summary>
        /// Wobbel Setting Vector Value
        /// </summary>
        /// <param name="transversal">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="longitudinal">
        /// 정확히 잘 모름.
        /// </param>
        /// <param name="period">
        /// 정확히 잘 모름
        /// </param>
        /// <param name="power">
        /// 정확히 잘 모름. 
        /// </param>
        public override void SetWobbelVector(double transversal, double longitudinal, uint period, float power)
        {
            RTC5Wrap.n_set_wobbel_vector(m_deviceNo, transversal, longitudinal, period, power);
        }

        /// <summary>
        /// Laser signaling port configuration.
        /// </summary>
        /// <param name="pin2">
        /// Pin 2 - RTC5 Block.(0, 1, 2, 3)
        ///OFF_OUT2_OFF                 Pin 2: Out2, Laser off.
        ///OFF_OUT2_OFF_ANTI            Pin 2: Out2, Laser off, high-active.
        ///ON_OUT3_ON                   Pin 2: Out2 Laser on output.
        ///                             Pin 3: Out3 Pilot laser output hardware controlled.
        ///ON                           Pin 2: Out2 Laser on output. Pin 3: Out3 Pilot laser software contrlloed.
        ///SIGNAL_PULSE                 SignalPwm laser pulse trains with adjustable pulse shapes on port x2.
        /// </param>
        /// <param name="pin1">
        /// Pin 1 - RTC5 Output Port.(0, 4, 8)
        /// OUT1_ON                      Pin 1 Out1 Laser on output. Pin 2: Out2, input from the laser controller.
        ///BY_BIT_PATTERN               Pin 1: Out1 activated via bit pattern. 
        ///                             Pin 2: Out2 activated via reversed bit pattern.
        ///OUT1_OFF                     Pin 1: Out1 low on laser off. Pin 2: Out2 laser on output. High on laser on.
        ///OUT1_OFF_ANTI                Pin 1: Out1 high on laser off. Pin 2: Out2 laser on output. Low on laser on
        ///OUT1_ON_IPG                  Pin 1: Out1 Laser on output. Pin 2: Out2 laser off output for IPG lasers.
        ///                             Each extended Too delays the complete laser switching time by 100 ns.
        ///High speed mode for manual control.
        ///                             Not all features are available in thie mode.
        ///OUT1_LIGHT_ON                Pin 1: Out1 light on for process-related control.
        ///                             Pin 2: Out2 laser on output(laser switching commands of scanahead).
        /// </param>
        /// <param name="pin9">
        /// Pin 9 - RTC5(Laser Hardware), RTC4_HIGH_ACTIVE.RTC4_SOFT_SWICH.
        /// OFF_OUT9                     Pin 9: Off.
        /// LASER_ON_SOFT                Pin 9: Laser on output.
        /// LASER_OFF_SOFT               Pin 9: Laser off output
        /// </param>
        public override void ConfigLaserSignal(eLaserSignal pin2, eLaserSignal pin1, eLaserSignal pin9)
        {
            // The three pin settings are packed into one word: pin2 in bits 0 to 1, pin1 from bit
            // 2 and pin9 from bit 4. With pin2 = 1, pin1 = 2 and pin9 = 1 the word is 16 | 8 | 1 =
            // 25; overlapping values would merge bits.
            int nPin2Pin1Pin9 = ((int)pin9 << 4) | ((int)pin1 << 2) | ((int)pin2);
            RTC5Wrap.n_config_laser_signals(m_deviceNo, (uint)nPin2Pin1Pin9);
        }

        /// <summary>
        /// 테이블 선택( 카드 내 Memory에 올린 Correction 파일 중 몇번 째 Correction 파일을 selct 하느냐)
        /// </summary>
        public override void SelectCorrectionTable(int no)
        {
            // The number selects which loaded table to apply, and 0 is passed as the second
            // argument.
            RTC5Wrap.n_select_cor_table(m_deviceNo, (uint)no, 0);
        }

        /// <summary>
        /// Scan Head와 연결 끊김 Mode
        /// </summary>
        public override void SetEthernetConfigLinkLoss(eEthConfigLinkLossMode mode)
        {
        }

        /// <summary>
        /// Ethernet 연결 상태 확인.
        /// </summary>
        public override int CheckEthernetConnection(out uint errorCode)
        {
            // This always reports a connection with no error.
            errorCode = 0;
            return 0;
        }

        /// <summary>
        /// 타이머 저장 후 타이머 초기화.
        /// </summary>
        public override void SaveAndRestartTimer()
        {
            RTC5Wrap.save_and_restart_timer();
        }

        /// <summary>
        /// 타이머 값 읽기( = Marking Time).
        /// </summary>
        /// <returns>
        /// 마킹 시간 리턴.
        /// </returns>
        public override double GetTime()
        {
            return RTC5Wrap.get_time();
        }

        /// <summary>
        ///  Sets specific portions of dual-port memory as dedicated memory for LISTs or CORRECTIONFILEs.
        /// </summary>
        /// <param name="mem2">
        /// Memory Size Portion(size LIST 0xXXXXX, Correction 0XXXXX)
        /// Default List Only
        /// </param>
        public override void SetConfigList(uint mem1, uint mem2)
        {
            RTC5Wrap.n_config_list(m_deviceNo, mem1, mem2);
        }

        /// <summary>
        /// 설정된 Memory 값 읽기.
        /// </summary>
        public override uint GetListSpace()
        {
            return RTC5Wrap.n_get_list_space(this.m_deviceNo);
        }

        /// <summary>
        /// 스캐너의 Program 파일 로딩.
        /// </summary>
        public override uint LoadProgramFile(string fileName)
        {
            return RTC5Wrap.n_load_program_file(m_deviceNo, fileName);
        }

        /// <summary>
        /// 스캐너의 Correction 파일 로딩.
        /// </summary>
        public override uint LoadCorrectionFile(string fileName, uint correctionNo, bool use3DMode)
        {
             // The correction dimension must match the mode, 3 for 3D and 2 otherwise.
             uint dimension = use3DMode ? 3u : 2u;
            return RTC5Wrap.n_load_correction_file(m_deviceNo, fileName, correctionNo, dimension);
        }

        /// <summary>
        /// 값을 정해진 범위 안에만 들어오게 만들어 주는 함수.
        /// </summary>
        public static int CutValue(int value, int min, int max)
        {
            if (value > max)
            {
                return max;
            }
            else if (value < min)
            {
                return min;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Port #3, port #7 to output the value defined in the recently set list for the time defined by th on laser timing.
        /// </summary>
        /// <param name="pins">
        /// 두번째 레이저 헤드를 사용하면 reserved. 
        /// </param>
        public override void SetLaserPinOutList(uint pins)
        {
            // This call, like set_port_default and set_laser_pin_out below, takes no device
            // number, unlike the other card calls.
            RTC5Wrap.set_laser_pin_out_list(pins);
        }

        /// <summary>
        /// Set the default setting for the selected port. Depends on how N is used, see Table 63.
        /// </summary>
        /// <param name="port">
        /// PORT1, Default 값 [0 - 4095] = 0V - 10V
        /// PORT2, 0
        /// PORT3, Mode = 1 - on LASER On
        ///        Mode = 2 - for laser on delay with pie slice length.
        ///        Mode = 3 - LaserOn_Delay_Gap.
        /// PORT4, LongDelayMode
        ///        when set to '1' the switch cycles for reducing
        ///        
        /// PORT5, Font Parameter Definition (numeric value in binary)n bit e nof this 
        ///        32 Bit value defines   Enable n-3 Italics
        ///        Font Definition
        ///        0      Euro Sans
        ///        1      Euro Serif
        ///        2      Euro Mono Space
        ///        4      Bold
        ///        8      Underline
        /// </param>
        public override void SetPortDefault(uint port, uint value)
        {
            RTC5Wrap.set_port_default(port, value);
        }

        /// <summary>
        /// Port #3, port #7을 출력 하기 위한 함수.
        /// </summary>
        /// <param name="pins">
        /// pin value.
        /// </param>
        public override void SetLaserPinOut(uint pins)
        {
            RTC5Wrap.set_laser_pin_out(pins);
        }

        /// <summary>
        /// Check for errors and parameter errors resulting from configuration.
        /// </summary>
        public override uint GetLastError()
        {
            return RTC5Wrap.get_last_error();
        }
    }
}
