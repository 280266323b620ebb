/*
 * Wraps one laser scanner controller behind the Device activation lifecycle and hands each
 * hardware call to a ScannerObj backend chosen at activation. It also exports recorded signal
 * samples to CSV and zip files. DoActivate picks a simulator, RTC5 or RTC6 backend from
 * ScannerConfig, checks the configured files and initializes the backend; DoDeactivate closes it.
 * Most hardware calls first check IsActivated and, when inactive, return a neutral value or do
 * nothing. Recording reads four waveform channels either straight into a one-shot CSV or into
 * m_dataTable, which InitializeRecord, StackRecord and SaveStackRecord share in that order.
 */
using Aurora.Api;
using AuroraLaserScanner.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace AuroraLaserScanner
{
    public class Scanner : Device
    {
        /// <summary>
        /// Simulation flag from the constructor; DoActivate ORs it with Config.IsDeviceSimul, so
        /// either source alone switches the device to the simulator.
        /// </summary>
        private readonly bool _isSimulBySetting;
        public ScannerConfig Config { get; set; }
        private Logger Log = new Logger("Scanner");
        /// <summary>
        /// Accumulates samples across StackRecord calls; it has no columns until InitializeRecord
        /// replaces it with a five-column table.
        /// </summary>
        private DataTable m_dataTable = new DataTable();
        /// <summary>
        /// Backend set by DoActivate and null until then, so members that skip the IsActivated
        /// check need activation first.
        /// </summary>
        private ScannerObj _scannerObj { get; set; }

        /// <summary>
        /// Fixes the communication type to Ethernet and keeps the simulation flag for DoActivate.
        /// </summary>
        public Scanner(string deviceId, bool isSimul = false)
        {
            CommType = CommunicationType.ETH;
            _isSimulBySetting = isSimul;
        }
        /// <summary>
        /// Returns 0 on success and -3000000 for every failure, with the cause only in the log, so
        /// the log is the only way to tell a missing file from a driver error.
        /// </summary>
        protected override int DoActivate(IDeviceConfig config)
        {
            // Repeated activation reports success without re-reading the config.
            if (IsActivated) return 0;
            // The config must be a ScannerConfig; any other type makes the as-cast give null and
            // the next line throw.
            Config = config as ScannerConfig;

            IsSimul = _isSimulBySetting || Config.IsDeviceSimul;

            // Simulation skips the file checks and Initialize, so a simulated device activates
            // even with no files configured.
            if (IsSimul)
            {
                _scannerObj = new ScannerSimul();
                return 0;
            }
            else
            {
                // Types other than RTC5 and RTC6 get a ScannerSimul, but IsSimul stays false, so
                // that object still goes through the file checks, Initialize and, later, Close.
                if (Config.Type == eRTCType.RTC5) _scannerObj = new ScannerRTC5();
                else if (Config.Type == eRTCType.RTC6) _scannerObj = new ScannerRTC6();
                else _scannerObj = new ScannerSimul();

                if (_scannerObj == null)
                {
                    Log.E("ScannerObj is Null", "DoActivate");
                    return -3000000;
                }

                // All three paths must be nonempty, yet only the two correction files are checked
                // for existence below; ProgramFile is passed on unchecked.
                if (string.IsNullOrEmpty(Config.CorrectionFile) || string.IsNullOrEmpty(Config.ProgramFile) || string.IsNullOrEmpty(Config.LaserCorrectionFile))
                {
                    Log.E("File Path is Empty", "DoActivate");
                    return -3000000;
                }
                if (!File.Exists(Config.CorrectionFile) || !File.Exists(Config.LaserCorrectionFile))
                {
                    Log.E("File is not exist", "DoActivate");
                    return -3000000;
                }

                // Any nonzero backend code is logged and collapsed into -3000000.
                int returnCode = _scannerObj.Initialize(Config);

                if (returnCode != 0)
                {
                    Log.E($"Initialize Error : {returnCode}", "DoActivate");
                    return -3000000;
                }
            }
            return 0;
        }

        /// <summary>
        /// Close runs only for non-simulated backends, and the null-conditional call lets
        /// deactivation succeed even when activation never created a backend.
        /// </summary>
        protected override int DoDeactivate()
        {
            if (!IsSimul)
            {
                _scannerObj?.Close();
            }
            return 0;
        }

        public void SetLaserPinOut(uint pins)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaserPinOut(pins);
        }

        public void GetXYPos(out double xPos, out double yPos)
        {
            // Inactive devices report position (0, 0), which callers cannot tell apart from a real
            // origin reading.
            if (!IsActivated) { xPos = yPos = 0; return; }
            _scannerObj.GetXYPos(out xPos, out yPos);
        }

        public void GetEncoder(out double encoderX, out double encoderY, bool rotateMode = false)
        {
            if (!IsActivated) { encoderX = 0; encoderY = 0; return; }
            _scannerObj.GetEncoder(out encoderX, out encoderY, rotateMode);
        }

        public uint GetMarkingInfo()
        {
            if (!IsActivated) { return 0; }
            return _scannerObj.GetMarkingInfo();
        }

        /// <summary>
        /// 0 is returned both when inactive and when the backend itself reports 0.
        /// </summary>
        public uint ReadStatus()
        {
            if (!IsActivated) { return 0; }

            return _scannerObj.ReadStatus();
        }

        public uint Open()
        {
            if (!IsActivated) { return 0; }

            return _scannerObj.Open();
        }

        /// <summary>
        /// -4000000 marks the inactive case; otherwise the backend's own code passes through
        /// unchanged.
        /// </summary>
        public int Initialize(ScannerConfig config)
        {
            if (!IsActivated) { return -4000000; }
            return _scannerObj.Initialize(config);
        }

        /// <summary>
        /// Inactive devices report not busy, so a polling loop waiting for idle ends at once.
        /// </summary>
        public bool GetBusyStatus()
        {
            if (!IsActivated) { return false; }
            return _scannerObj.GetBusyStatus();
        }

        public void SetStartList(eListNo no)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetStartList(no);
        }

        public void SetLaserTiming(uint periodHz, double laser1PulseWidthUs, double laser2PulseWidthUs)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaserTiming(periodHz, laser1PulseWidthUs, laser2PulseWidthUs);
        }
        public void SetLaserPulse(uint periodHz ,uint laserPulse)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaserPulse(periodHz, laserPulse);
        }
        public void SetLaserPulseCtrl(uint periodHz,uint laserPulse)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaserPulseCtrl(periodHz,laserPulse);
        }

        public void SetStandby(uint periodHz, uint laserPulseWidthUs)
        {
            if (!IsActivated) { return; }

            _scannerObj.SetStandby(periodHz, laserPulseWidthUs);
        }

        public void LaserOnList(double interval)
        {
            if (!IsActivated) { return; }
            _scannerObj.LaserOnList(interval);
        }

        public void WriteDA(uint portNo, float value, eFunctionType type = eFunctionType.COMMAND)
        {
            if (!IsActivated) { return; }
            _scannerObj.WriteDA(portNo, value, type);
        }

        public void SetEndList()
        {
            if (!IsActivated) { return; }
            _scannerObj.SetEndList();
        }

        public void ExecuteList(eListNo no)
        {
            if (!IsActivated) { return; }
            _scannerObj.ExecuteList(no);
        }

        public void StopExecution()
        {
            if (!IsActivated) { return; }
            _scannerObj.StopExecution();
        }

        public void LaserSignalOn()
        {
            if (!IsActivated) { return; }
            _scannerObj.LaserSignalOn();
        }

        public void LaserSignalOff()
        {
            if (!IsActivated) { return; }
            _scannerObj.LaserSignalOff();
        }

        public void InitFly2D(int offsetX = 0, int offsetY = 0)
        {
            if (!IsActivated) { return; }
            _scannerObj.InitFly2D(offsetX, offsetY);
        }

        public void SimulateEncoder(uint EncoderNo)
        {
            if (!IsActivated) { return; }
            _scannerObj.SimulateEncoder(EncoderNo);
        }

        public void SetRotateCenter(double posX, double posY, eFunctionType type = eFunctionType.COMMAND)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetRotateCenter(posX, posY, type);
        }

        public void SetFlyRotate(double encoderResolution)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetFlyRotate(encoderResolution);
        }

        public void Fly_Return(double x, double y)
        {
            if (!IsActivated) { return; }
            _scannerObj.Fly_Return(x, y);
        }

        public void SetJumpSpeedCtrl(double speed)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetJumpSpeedCtrl(speed);
        }

        public void SetJumpSpeed(double speed)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetJumpSpeed(speed);
        }

        public void JumpAbs(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            if (!IsActivated) { return; }
            _scannerObj.JumpAbs(x, y, type);
        }

        public void JumpRel(double x, double y, eFunctionType type = eFunctionType.COMMAND)
        {
            if (!IsActivated) { return; }
            _scannerObj.JumpRel(x, y, type);
        }

        public void SelectCorrectionTable(int no)
        {
            if (!IsActivated) { return; }
            _scannerObj.SelectCorrectionTable(no);
        }

        public double GetTime()
        {
            if (!IsActivated) { return 0; }
            return _scannerObj.GetTime();
        }

        public void SetFlyX(double encoderResolution)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetFlyX(encoderResolution);
        }

        public void WaitForEncoderX(double position)
        {
            if (!IsActivated) { return; }
            _scannerObj.WaitForEncoderX(position);
        }

        public void WaitForEncoderRotateX(double angle)
        {
            if (!IsActivated) { return; }
            _scannerObj.WaitForEncoderRotateX(angle);
        }

        public void SetScannerDelay(uint jumpDelay, uint markDelay, uint arcDelay)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetScannerDelay(jumpDelay, markDelay, arcDelay);
        }

        public void SetLaserPinOutList(uint pins)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaserPinOutList(pins);
        }

        public void LongDelay(uint delay)
        {
            if (!IsActivated) { return; }
            _scannerObj.LongDelay(delay);
        }

        public void SetTrigger(uint period, eRecordSignal signal1, eRecordSignal signal2, eRecordSignal signal3, eRecordSignal signal4)
        {
            if (!IsActivated) return;
            _scannerObj.SetTrigger(period, signal1, signal2, signal3, signal4);
        }

        public void SetMarkSpeed(double speed)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetMarkSpeed(speed);
        }

        public void SetLaesrDelay(int laserOnDelay, uint laserOffDelay)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetLaesrDelay(laserOnDelay, laserOffDelay);
        }

        public void MarkAbs(double x, double y)
        {
            if (!IsActivated) { return; }
            _scannerObj.MarkAbs(x, y);
        }

        public void StoreEncoder(uint pos)
        {
            if (!IsActivated) { return; }
            _scannerObj.StoreEncoder(pos);
        }

        public void SaveAndRestartTimer()
        {
            if (!IsActivated) { return; }
            _scannerObj.SaveAndRestartTimer();
        }

        public void SetWobbelDirection(int dX, int dY)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetWobbelDirection(dX, dY);
        }

        public void SetWobbelMode(bool wobbelEnable, double transversal, double longitudinal, double frequency, int shape)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetWobbelMode(wobbelEnable, transversal, longitudinal, frequency, shape);
        }

        public void SetWobbelVector(double transversal, double longitudinal, uint period, float power)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetWobbelVector(transversal, longitudinal, period, power);
        }

        public void ParaJumpAbs(double x, double y, float power)
        {
            if (!IsActivated) { return; }
            _scannerObj.ParaJumpAbs(x, y, power);
        }

        public void ParaJumpRel(double x, double y, float power)
        {
            if (!IsActivated) { return; }
            _scannerObj.ParaJumpRel(x, y, power);
        }

        public void SetVectorControl(uint portNo, uint value)
        {
            if (!IsActivated) { return; }
            _scannerObj.SetVectorControl(portNo, value);
        }

        public void ParaMarkAbs(double x, double y, float power)
        {
            if (!IsActivated) { return; }
            _scannerObj.ParaMarkAbs(x, y, power);
        }

        public void ParaMarkRel(double x, double y, float power)
        {
            if (!IsActivated) { return; }
            _scannerObj.ParaMarkRel(x, y, power);
        }

        public void ArcAbs(double x, double y, double angle)
        {
            if (!IsActivated) { return; }
            _scannerObj.ArcAbs(x, y, angle);
        }

        public uint GetLastError()
        {
            if (!IsActivated) { return 0; }
            return _scannerObj.GetLastError();
        }

        /// <summary>
        /// Unlike most members this reads the backend without checking IsActivated, so it needs a
        /// backend created by DoActivate first.
        /// </summary>
        public double GetCommandPosX()
        {
            return _scannerObj.CommandPosX;
        }

        /// <summary>
        /// Same precondition as GetCommandPosX.
        /// </summary>
        public double GetCommandPosY()
        {
            return _scannerObj.CommandPosY;
        }

        /// <summary>
        /// Returns at once when inactive, without waiting for timeOut; the optional context is
        /// passed through to the backend.
        /// </summary>
        public void WaitForListTaskCompleted(int timeOut, SequenceContext context = null)
        {
            if (!IsActivated) { return; }

            _scannerObj.WaitForListTaskCompleted(timeOut, context);
        }

        /// <summary>
        /// When inactive this reports the configured list 1 size, 800000 by default.
        /// </summary>
        public uint GetListSpace()
        {
            if (!IsActivated) { return Config.memory1; }
            return _scannerObj.GetListSpace();
        }

        public void EnableLaser()
        {
            if (!IsActivated) { return; }
            _scannerObj.EnableLaser();
        }

        public void DisableLaser()
        {
            if (!IsActivated) { return; }
            _scannerObj.DisableLaser();
        }

        /// <summary>
        /// Reads how many samples the backend recorded and writes all four channels to the Record
        /// folder under the DATA_PATH setting, one row per sample. It does not check IsActivated.
        /// </summary>
        public void SaveRecord(string name)
        {
            string path = System.Configuration.ConfigurationManager.AppSettings.Get("DATA_PATH");
            string folderPath = Path.Combine(path, "_device", "_scanner", "Record");
            // The millisecond timestamp in the pattern yyyyMMdd_HHmmss.fff separates saves of the
            // same name down to the millisecond.
            string filePath = folderPath + string.Format("\\{0}_{1}.csv", name, DateTime.Now.ToString("yyyyMMdd_HHmmss.fff"));
            uint SMState;
            uint pCount;

            _scannerObj.Measurement_status(out SMState, out pCount);

            // Counts above 1048576 samples skip the read, and no file is written.
            if (pCount > 1048576)
            {

            }
            else
            {
                int[] Source1 = new int[pCount];
                int[] Source2 = new int[pCount];
                int[] Source3 = new int[pCount];
                int[] Source4 = new int[pCount];

                // Channel numbers 1 to 4 match the column headers taken from RecordSignalType1 to
                // RecordSignalType4.
                _scannerObj.GetWaveForm(1, pCount, out Source1);
                _scannerObj.GetWaveForm(2, pCount, out Source2);
                _scannerObj.GetWaveForm(3, pCount, out Source3);
                _scannerObj.GetWaveForm(4, pCount, out Source4);

                DataTable dataTable = new DataTable();

                dataTable.Columns.Add(new DataColumn("No.", typeof(int)));
                dataTable.Columns.Add(new DataColumn(Config.RecordSignalType1.ToString(), typeof(int)));
                dataTable.Columns.Add(new DataColumn(Config.RecordSignalType2.ToString(), typeof(int)));
                dataTable.Columns.Add(new DataColumn(Config.RecordSignalType3.ToString(), typeof(int)));
                dataTable.Columns.Add(new DataColumn(Config.RecordSignalType4.ToString(), typeof(int)));

                // The row count comes from channel 1, so the other channels must return at least
                // as many samples; No. counts from 1, so sample index 0 becomes row 1.
                for (int i = 0; i < Source1.Length; i++)
                {
                    DataRow dataRow = dataTable.NewRow();
                    int count = dataTable.Rows.Count;
                    dataRow.ItemArray = new object[] { count + 1, Source1[i], Source2[i], Source3[i], Source4[i] };
                    dataTable.Rows.Add(dataRow);
                }
                CSVUtils.ExportToCSV(filePath, dataTable);
            }
        }

        /// <summary>
        /// Same capture as the one-argument overload. With isRecordLDD set, it writes a per-weld
        /// coordinate table instead of raw channels, taking weld IDs from MetaDataWeldCoordinateID
        /// and writing iCoordinateID into every row's Sequence ID column.
        /// </summary>
        public void SaveRecord(string name, bool isRecordLDD, List<int> MetaDataWeldCoordinateID, int iCoordinateID)
        {
            string path = System.Configuration.ConfigurationManager.AppSettings.Get("DATA_PATH");
            string folderPath = Path.Combine(path, "_device", "_scanner", "Record");
            string filePath = folderPath + string.Format("\\{0}_{1}.csv", name, DateTime.Now.ToString("yyyyMMdd_HHmmss.fff"));
            uint SMState;
            uint pCount = 0;
            // LaserOnState holds the previous sample's laser state for edge detection, and
            // CoordinateIDIdx counts the laser-on runs seen so far.
            int LaserOnState = 0;
            int CoordinateIDIdx = 0;

            _scannerObj.Measurement_status(out SMState, out pCount);

            if (pCount > 1048576)
            {

            }
            else
            {
                int[] Source1 = new int[pCount];
                int[] Source2 = new int[pCount];
                int[] Source3 = new int[pCount];
                int[] Source4 = new int[pCount];

                _scannerObj.GetWaveForm(1, pCount, out Source1);
                _scannerObj.GetWaveForm(2, pCount, out Source2);
                _scannerObj.GetWaveForm(3, pCount, out Source3);
                _scannerObj.GetWaveForm(4, pCount, out Source4);

                DataTable dataTable = new DataTable();

                if (isRecordLDD)
                {
                    // LDD output goes to a Coordinate subfolder; the timestamp is taken again, so
                    // it can differ slightly from the one computed first.
                    folderPath = Path.Combine(path, "_device", "_scanner", "Record", "Coordinate");
                    filePath = folderPath + string.Format("\\{0}_{1}.csv", name, DateTime.Now.ToString("yyyyMMdd_HHmmss.fff"));
                    dataTable.Columns.Add(new DataColumn("Sequence ID", typeof(int)));
                    dataTable.Columns.Add(new DataColumn("Weld ID", typeof(int)));
                    dataTable.Columns.Add(new DataColumn("Laser State(ON:1/OFF:0)", typeof(int)));
                    dataTable.Columns.Add(new DataColumn("Transition Offset(s)", typeof(int)));
                    dataTable.Columns.Add(new DataColumn("Part X(mm)", typeof(double)));
                    dataTable.Columns.Add(new DataColumn("Part Y(mm)", typeof(double)));
                    dataTable.Columns.Add(new DataColumn("Head X(mm)", typeof(double)));
                    dataTable.Columns.Add(new DataColumn("Head Y(mm)", typeof(double)));

                    // Samples with the laser off (channel 3 equal to 0) are dropped. Each change
                    // from 0 to a nonzero value advances to the next weld ID, so the first
                    // laser-on sample uses index 0. Example: with channel 3 = 0,1,1,0,1, the rows
                    // are weld IDs[0], IDs[0], IDs[1]. The list needs at least as many entries as
                    // there are laser-on runs.
                    for (int i = 0; i < Source1.Length; i++)
                    {
                        if (Source3[i] == 0)
                        {
                            LaserOnState = Source3[i];
                        }
                        else
                        {
                            if (LaserOnState == 0)
                            {
                                LaserOnState = Source3[i];
                                CoordinateIDIdx += 1;
                            }

                            DataRow dataRow = dataTable.NewRow();
                            // Channels 1 and 2 are divided by ScaleXYFactor and rounded to 4
                            // places for both the Part and Head columns, and Transition Offset is
                            // written as 0. Example: raw 12345 with factor 1000 gives 12.345 mm.
                            // With the default factor 0 the double division yields infinity or NaN
                            // instead of throwing.
                            dataRow.ItemArray = new object[] { iCoordinateID, MetaDataWeldCoordinateID[CoordinateIDIdx - 1], Source3[i], 0, Math.Round(Convert.ToDouble(Source1[i]) / Config.ScaleXYFactor, 4), Math.Round(Convert.ToDouble(Source2[i]) / Config.ScaleXYFactor, 4), Math.Round(Convert.ToDouble(Source1[i]) / Config.ScaleXYFactor, 4), Math.Round(Convert.ToDouble(Source2[i]) / Config.ScaleXYFactor, 4)};
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                    // The LDD table goes through ExportToLDDFileCSV, while the raw table below
                    // goes through ExportToCSV.
                    CSVUtils.ExportToLDDFileCSV(filePath, dataTable);
                }
                else
                {
                    dataTable.Columns.Add(new DataColumn("No.", typeof(int)));
                    dataTable.Columns.Add(new DataColumn(Config.RecordSignalType1.ToString(), typeof(int)));
                    dataTable.Columns.Add(new DataColumn(Config.RecordSignalType2.ToString(), typeof(int)));
                    dataTable.Columns.Add(new DataColumn(Config.RecordSignalType3.ToString(), typeof(int)));
                    dataTable.Columns.Add(new DataColumn(Config.RecordSignalType4.ToString(), typeof(int)));

                    for (int i = 0; i < Source1.Length; i++)
                    {
                        DataRow dataRow = dataTable.NewRow();
                        int count = dataTable.Rows.Count;
                        dataRow.ItemArray = new object[] { count + 1, Source1[i], Source2[i], Source3[i], Source4[i] };
                        dataTable.Rows.Add(dataRow);
                    }

                    CSVUtils.ExportToCSV(filePath, dataTable);
                }
            }
        }

        /// <summary>
        /// Must run before StackRecord and again to start a new accumulation; it reads headers from
        /// Config, so a config must already be set.
        /// </summary>
        public void InitializeRecord()
        {
            m_dataTable = new DataTable();
            m_dataTable.Columns.Add(new DataColumn("No.", typeof(int)));
            m_dataTable.Columns.Add(new DataColumn(Config.RecordSignalType1.ToString(), typeof(int)));
            m_dataTable.Columns.Add(new DataColumn(Config.RecordSignalType2.ToString(), typeof(int)));
            m_dataTable.Columns.Add(new DataColumn(Config.RecordSignalType3.ToString(), typeof(int)));
            m_dataTable.Columns.Add(new DataColumn(Config.RecordSignalType4.ToString(), typeof(int)));
        }

        /// <summary>
        /// Appends the current capture to m_dataTable without saving. Numbering continues from
        /// existing rows, so after 3 rows the next capture starts at No. 4, and counts above
        /// 1048576 add nothing.
        /// </summary>
        public void StackRecord()
        {
            uint SMState;
            uint pCount;

            _scannerObj.Measurement_status(out SMState, out pCount);

            if (pCount > 1048576)
            {

            }
            else
            {
                int[] Source1 = new int[pCount];
                int[] Source2 = new int[pCount];
                int[] Source3 = new int[pCount];
                int[] Source4 = new int[pCount];

                _scannerObj.GetWaveForm(1, pCount, out Source1);
                _scannerObj.GetWaveForm(2, pCount, out Source2);
                _scannerObj.GetWaveForm(3, pCount, out Source3);
                _scannerObj.GetWaveForm(4, pCount, out Source4);

                for (int i = 0; i < Source1.Length; i++)
                {
                    DataRow dataRow = m_dataTable.NewRow();
                    int count = m_dataTable.Rows.Count;
                    dataRow.ItemArray = new object[] { count + 1, Source1[i], Source2[i], Source3[i], Source4[i] };
                    m_dataTable.Rows.Add(dataRow);
                }
            }
        }

        /// <summary>
        /// Exports everything accumulated since InitializeRecord; the table is not cleared, so a
        /// second call writes the earlier rows again along with any new ones.
        /// </summary>
        public void SaveStackRecord(string name)
        {
            string path = System.Configuration.ConfigurationManager.AppSettings.Get("DATA_PATH");
            string folderPath = Path.Combine(path, "_device", "_scanner", "Record");
            string filePath = folderPath + string.Format("\\{0}_{1}.csv", name, DateTime.Now.ToString("yyyyMMdd_HHmmss.fff"));

            CSVUtils.ExportToCSV(filePath, m_dataTable);
        }

        /// <summary>
        /// Packs the two given files into a zip under Record\LDDFileFormat and renames it to .gpi.
        /// Every exception, such as a missing input file, is logged and swallowed, so callers get
        /// no failure signal.
        /// </summary>
        public void SaveRecordZip(string metaDataFilepath, string coordinateFilepath)
        {
            string path = System.Configuration.ConfigurationManager.AppSettings.Get("DATA_PATH");
            string folderPath = Path.Combine(path, "_device", "_scanner", "Record", "LDDFileFormat");
            string filePath;

            try
            {
                // .zip 파일 생성
                Directory.CreateDirectory(folderPath);
                // The name has only second resolution, so a second call within the same second
                // overwrites the zip through FileMode.Create and then fails at the rename because
                // the .gpi already exists.
                filePath = Path.Combine(folderPath, string.Format("{0}_{1}.zip", "LDDFileFormat", DateTime.Now.ToString("yyyyMMdd_HHmmss")));
                using (FileStream zipToOpen = new FileStream(filePath, FileMode.Create))
                {
                    using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                    {
                        // 각 파일을 .zip 파일에 추가
                        AddFileToZip(archive, metaDataFilepath);
                        AddFileToZip(archive, coordinateFilepath);
                    }
                }

                //확장자 변경
                var newFilePath = System.IO.Path.ChangeExtension(filePath, ".gpi");
                // The rename comes after both using blocks, so the archive has been disposed
                // first; disposal writes the zip's central directory and releases the file handle
                // that Move would otherwise hit.
                System.IO.File.Move(filePath, newFilePath);

            }
            catch(Exception e)
            {
                Log.E(e.Message, "SaveRecordZip");
            }

        }

        /// <summary>
        /// Stores the file under its bare name, so folder structure is dropped; FileMode.Open
        /// throws if the file is missing, which SaveRecordZip catches.
        /// </summary>
        private void AddFileToZip(ZipArchive archive, string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            ZipArchiveEntry entry = archive.CreateEntry(fileName);

            using (Stream entryStream = entry.Open())
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                fileStream.CopyTo(entryStream);
            }
        }

        /// <summary>
        /// Looks only at files directly inside folderPath and picks the newest by LastWriteTime; an
        /// empty folder throws FileNotFoundException and a missing folder throws from GetFiles.
        /// </summary>
        public string GetLatestFile(string folderPath)
        {
            // 폴더에서 가장 최근 파일 찾기
            var directoryInfo = new DirectoryInfo(folderPath);
            var latestFile = directoryInfo.GetFiles()
                                          .OrderByDescending(f => f.LastWriteTime)
                                          .FirstOrDefault();

            if (latestFile == null)
            {
                throw new FileNotFoundException("No files found in the specified directory.");
            }

            return latestFile.FullName;
        }
    }
}
