/*
 * Drives Scanner through each of its jobs on the RTC5 and RTC6 card types and checks the exact
 * card calls it makes, which RTC5Wrap and RTC6Wrap record as text lines in static lists. Config
 * points every test at one temp folder of empty card files, and Activate clears both call lists
 * after activation so each assertion sees only its own test's calls. The expected strings pin how
 * millimetres, microseconds, percentages and degrees become card values. Record tests read back
 * the newest file Scanner writes under TestData. The call lists, encoder counts and init code are
 * shared static state, which is why parallel test runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Aurora.Api;
using PropertyTools.DataAnnotations;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AuroraLaserScanner.Tests
{
    /// <summary>
    /// Each job through Scanner as the host uses it, on the stand-in cards, then the rules the jobs
    /// rest on.
    /// </summary>
    public class ScannerTests
    {
        /// <summary>
        /// Built once per test run; the activation checks only need these paths to exist, so the
        /// two correction files are written empty.
        /// </summary>
        private static readonly string CardFolder = CreateCardFolder();

        /// <summary>
        /// Relative to the working directory, so the zip test can wipe TestData and start from an
        /// empty folder.
        /// </summary>
        private static readonly string RecordFolder = Path.Combine("TestData", "_device", "_scanner", "Record");

        private static string CreateCardFolder()
        {
            // A fixed name, so repeated runs reuse the same folder, and CreateDirectory and
            // WriteAllText do not fail when it already exists.
            string folder = Path.Combine(Path.GetTempPath(), "scanner-card");
            Directory.CreateDirectory(Path.Combine(folder, "program"));
            File.WriteAllText(Path.Combine(folder, "correction.ct5"), "");
            File.WriteAllText(Path.Combine(folder, "laser_correction.ct5"), "");
            return folder;
        }

        private static ScannerConfig Config(eRTCType type)
        {
            // ScaleXYFactor 1000 means one millimetre is 1000 card bits, so a move to (10, 5)
            // reaches the card as 10000, 5000. The encoder resolutions 2 and 4000 feed the
            // marking-on-the-fly conversions checked further down.
            return new ScannerConfig
            {
                Type = type,
                ScaleXYFactor = 1000,
                ScaleZFactor = 1000,
                ProgramFile = Path.Combine(CardFolder, "program"),
                CorrectionFile = Path.Combine(CardFolder, "correction.ct5"),
                LaserCorrectionFile = Path.Combine(CardFolder, "laser_correction.ct5"),
                MarkingOnTheFlyEncoderResolutionX = 2,
                MarkingOnTheFlyEncoderResolutionY = 2,
                MarkingOnTheFlyEncoderResolutionRotate = 4000
            };
        }

        private static List<string> Calls(eRTCType type)
        {
            // Any type other than RTC5 maps to the RTC6 list, including the unknown type used in
            // the simulation test.
            return type == eRTCType.RTC5 ? RTC5Wrap.Calls : RTC6Wrap.Calls;
        }

        /// <summary>
        /// Activates on the card, then clears the card's call list so a test sees only its own.
        /// </summary>
        private static Scanner Activate(ScannerConfig config)
        {
            Scanner scanner = new Scanner("Scanner");
            // Activation itself issues many card calls; clearing afterwards keeps exact-sequence
            // asserts limited to the calls under test.
            Assert.Equal(0, scanner.Activate(config));
            RTC5Wrap.Calls.Clear();
            RTC6Wrap.Calls.Clear();
            return scanner;
        }

        private static void SetTrigger(Scanner scanner)
        {
            // Records four signals at period 10; the save tests expect their columns in this same
            // order.
            scanner.SetTrigger(10, eRecordSignal.Encoder0, eRecordSignal.Encoder1, eRecordSignal.AnalogOut1, eRecordSignal.AnalogOut2);
        }

        private static string[] SavedLines(Scanner scanner, string folder)
        {
            // Reads whichever file in the folder is newest, so each save test checks the file it
            // has just written.
            return File.ReadAllLines(scanner.GetLatestFile(folder));
        }

        [Theory]
        [InlineData(eRTCType.RTC5, "free_rtc5_dll()")]
        [InlineData(eRTCType.RTC6, "free_rtc6_dll()")]
        public void ActivateInitialisesTheCardAndDeactivateClosesIt(eRTCType type, string free)
        {
            Calls(type).Clear();
            Scanner scanner = new Scanner("Scanner");

            // The correction file that gets loaded is LaserCorrectionFile, not CorrectionFile, and
            // the load is expected with the trailing arguments 2, 2.
            Assert.Equal(0, scanner.Activate(Config(type)));
            Assert.True(scanner.IsActivated);
            Assert.Contains("n_load_program_file(1, " + Path.Combine(CardFolder, "program") + ")", Calls(type));
            Assert.Contains("n_load_correction_file(1, " + Path.Combine(CardFolder, "laser_correction.ct5") + ", 2, 2)", Calls(type));
            Assert.Contains("n_config_laser_signals(1, 36)", Calls(type));
            // The transform upload has to be the last step of activation, after the program,
            // correction and laser-signal setup.
            Assert.Equal("n_upload_transform(1, 0)", Calls(type).Last());

            scanner.Deactivate();
            Assert.False(scanner.IsActivated);
            // Deactivate must end by freeing the card DLL that matches the card type.
            Assert.Equal(free, Calls(type).Last());
        }

        [Fact]
        public void SimulationNeedsNoFilesAndTracksTheCommandPosition()
        {
            // The second constructor argument turns on simulation, so an empty config with no file
            // paths still activates and returns 0.
            Scanner scanner = new Scanner("Scanner", true);
            Assert.Equal(0, scanner.Activate(new ScannerConfig()));
            scanner.JumpAbs(3, 4);
            scanner.JumpRel(1, 1);
            double x, y;
            scanner.GetXYPos(out x, out y);
            // The simulated position follows the commands: (3, 4) plus the relative (1, 1) gives
            // (4, 5).
            Assert.Equal(new[] { 4.0, 5.0 }, new[] { x, y });
            // IsDeviceSimul in the config also turns on simulation, even without the constructor
            // flag.
            Assert.Equal(0, new Scanner("Scanner").Activate(new ScannerConfig { IsDeviceSimul = true }));

            // An unknown card type is simulated, but only after the file checks.
            ScannerConfig unknown = Config((eRTCType)9);
            Scanner simulated = Activate(unknown);
            simulated.MarkAbs(2, 3);
            // The mark reaches no card, yet the command position is still tracked.
            Assert.Empty(RTC5Wrap.Calls);
            Assert.Equal(2, simulated.GetCommandPosX());
            unknown.ProgramFile = null;
            // Clearing ProgramFile makes the same unknown-type config fail with -3000000, so the
            // file checks run before the type decides on simulation.
            Assert.Equal(-3000000, new Scanner("Scanner").Activate(unknown));
        }

        [Theory]
        [InlineData(eRTCType.RTC5)]
        [InlineData(eRTCType.RTC6)]
        public void MovesReachTheCardInBits(eRTCType type)
        {
            Scanner scanner = Activate(Config(type));
            // Millimetres are multiplied by 1000: (10, 5) becomes 10000, 5000.
            scanner.JumpAbs(10, 5);
            // In LIST mode a relative jump reaches the card as n_jump_rel, but without it the
            // scanner adds the offset to its tracked position: (11, 6) plus (1, 1) goes out as the
            // absolute n_goto_xy(12000, 7000).
            scanner.JumpRel(1, 1, eFunctionType.LIST);
            scanner.JumpRel(1, 1);
            scanner.MarkAbs(2, 3);
            // The arc angle reaches the card with its sign flipped: 90 becomes -90.
            scanner.ArcAbs(4, 5, 90);
            // The para value is a percentage of 4095: 50 gives 2047 (2047.5 cut down), 100 gives
            // 4095 and 0 gives 0.
            scanner.ParaJumpAbs(1, 1, 50);
            scanner.ParaJumpRel(1, 1, 50);
            scanner.ParaMarkAbs(3, 3, 100);
            scanner.ParaMarkRel(-1, -0.5, 0);

            Assert.Equal(new[]
            {
                "n_goto_xy(1, 10000, 5000)",
                "n_jump_rel(1, 1000, 1000)",
                "n_goto_xy(1, 12000, 7000)",
                "n_mark_abs(1, 2000, 3000)",
                "n_arc_abs(1, 4000, 5000, -90)",
                "n_para_jump_abs(1, 1000, 1000, 2047)",
                "n_para_jump_rel(1, 1000, 1000, 2047)",
                "n_para_mark_abs(1, 3000, 3000, 4095)",
                "n_para_mark_rel(1, -1000, -500, 0)"
            }, Calls(type));
            double x, y;
            scanner.GetXYPos(out x, out y);
            // After the absolute mark to (3, 3) and the relative (-1, -0.5), the read-back
            // position and the command position both equal (2, 2.5).
            Assert.Equal(new[] { 2.0, 2.5, 2.0, 2.5 }, new[] { x, y, scanner.GetCommandPosX(), scanner.GetCommandPosY() });
        }

        [Theory]
        [InlineData(eRTCType.RTC5)]
        [InlineData(eRTCType.RTC6)]
        public void GetXYPosReadsThePositionBackInEncoderFeedbackMode(eRTCType type)
        {
            ScannerConfig config = Config(type);
            // With encoder feedback on, GetXYPos reads the position back through a transform call
            // on the card instead of using the tracked command position.
            config.UseEncoderFeedbackMode = true;
            Scanner scanner = Activate(config);
            scanner.JumpAbs(12.5, -3);

            double x, y;
            scanner.GetXYPos(out x, out y);
            Assert.Equal(new[] { 12.5, -3.0 }, new[] { x, y });
            // The read-back is issued in bits, 12500 and -3000, and converted back to 12.5 and -3
            // millimetres.
            Assert.Contains("transform(12500, -3000, 0)", Calls(type));
        }

        [Fact]
        public void ListsRunOnTheCard()
        {
            ScannerConfig config = Config(eRTCType.RTC5);
            Scanner scanner = Activate(config);
            // List numbers reach the card as their number: LIST2 becomes 2.
            scanner.SetStartList(eListNo.LIST2);
            // LongDelay is multiplied by 100, so 5 becomes 500.
            scanner.LongDelay(5);
            scanner.SetEndList();
            scanner.ExecuteList(eListNo.LIST2);
            // Reads n_get_status once; the wait after it reads it once more, which is why the
            // expected list shows two n_get_status calls.
            Assert.False(scanner.GetBusyStatus());
            scanner.WaitForListTaskCompleted(10);
            scanner.StopExecution();

            Assert.Equal(new[]
            {
                "n_set_start_list(1, 2)",
                "n_long_delay(1, 500)",
                "n_set_end_of_list(1)",
                "n_execute_list(1, 2)",
                "n_get_status(1)",
                "n_get_status(1)",
                "n_stop_execution(1)"
            }, RTC5Wrap.Calls);
            // After a list has run, the reported list space still equals the configured memory1.
            Assert.Equal(config.memory1, scanner.GetListSpace());
        }

        [Theory]
        [InlineData(eRTCType.RTC5, 10000f)]
        [InlineData(eRTCType.RTC6, 100f)]
        public void LaserAndScannerSettingsReachTheCardInItsUnits(eRTCType type, float fullScaleDA)
        {
            Scanner scanner = Activate(Config(type));
            // At 20000 the first value sent is 1600, and pulse lengths are multiplied by 64: 2.5
            // becomes 160 and 5 becomes 320.
            scanner.SetLaserTiming(20000, 2.5, 5);
            scanner.SetLaserPulse(20000, 5);
            scanner.SetLaserPulseCtrl(20000, 5);
            scanner.SetStandby(20000, 5);
            // Laser delays are doubled: 10 and 20 become 20 and 40.
            scanner.SetLaesrDelay(10, 20);
            // Scanner delays are divided by ten and rounded: 105 gives 10, 106 gives 11, 100 gives
            // 10, so 10.5 goes down to 10.
            scanner.SetScannerDelay(105, 106, 100);
            scanner.SetJumpSpeed(2000);
            scanner.SetJumpSpeedCtrl(1500);
            scanner.SetMarkSpeed(500);
            // Multiplied by 100: 1.5 becomes 150.
            scanner.LaserOnList(1.5);
            scanner.LaserSignalOn();
            scanner.LaserSignalOff();
            scanner.EnableLaser();
            scanner.DisableLaser();
            // Unlike the other settings, the pin-out calls reach the card without a card number or
            // the n_ prefix.
            scanner.SetLaserPinOut(3);
            scanner.SetLaserPinOutList(1);
            // The analog value is scaled so this card type's full scale (10000 on RTC5, 100 on
            // RTC6) gives 4095 and half of it gives 2047.
            scanner.WriteDA(1, fullScaleDA);
            scanner.WriteDA(2, fullScaleDA / 2, eFunctionType.LIST);
            // A negative value is clamped to 0.
            scanner.WriteDA(3, -1);
            scanner.SetVectorControl(10, 7);

            Assert.Equal(new[]
            {
                "n_set_laser_timing(1, 1600, 160, 320, 1)",
                "n_set_laser_pulses(1, 1600, 320)",
                "n_set_laser_pulses_ctrl(1, 1600, 320)",
                "n_set_standby(1, 1600, 320)",
                "n_set_laser_delays(1, 20, 40)",
                "n_set_scanner_delays(1, 10, 11, 10)",
                "n_set_jump_speed(1, 2000)",
                "n_set_jump_speed_ctrl(1, 1500)",
                "n_set_mark_speed(1, 500)",
                "n_laser_on_list(1, 150)",
                "n_laser_signal_on(1)",
                "n_laser_signal_off(1)",
                "n_enable_laser(1)",
                "n_disable_laser(1)",
                "set_laser_pin_out(3)",
                "set_laser_pin_out_list(1)",
                "n_write_da_x(1, 1, 4095)",
                "n_write_da_x_list(1, 2, 2047)",
                "n_write_da_x(1, 3, 0)",
                "n_set_vector_control(1, 10, 7)"
            }, Calls(type));
        }

        [Fact]
        public void MarkingOnTheFlyScalesEncoderCounts()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            scanner.InitFly2D(1, 2);
            scanner.SimulateEncoder(0);
            // SetFlyX(2) is sent as 2, and SetFlyRotate(4000) is sent as 4000.
            scanner.SetFlyX(2);
            scanner.SetFlyRotate(4000);
            scanner.SetRotateCenter(1, 2, eFunctionType.LIST);
            // The return move is converted to bits, 3000 and 4000, and also updates the command
            // position, checked below as X = 3.
            scanner.Fly_Return(3, 4);
            // Millimetres become encoder counts: 10 mm times 1000 bits per mm, divided by
            // resolution 2, is 5000.
            scanner.WaitForEncoderX(10);
            // Degrees become counts from the rotate resolution of 4000 per turn: 90 / 360 × 4000
            // is 1000.
            scanner.WaitForEncoderRotateX(90);
            scanner.StoreEncoder(1);

            Assert.Equal(new[]
            {
                "n_init_fly_2d(1, 1, 2)",
                "n_simulate_encoder(1, 0)",
                "n_set_fly_x(1, 2)",
                "n_set_fly_rot(1, 4000)",
                "n_set_rot_center_list(1, 1000, 2000)",
                "n_fly_return(1, 3000, 4000)",
                "n_wait_for_encoder(1, 5000, 0)",
                "n_wait_for_encoder(1, 1000, 0)",
                "n_store_encoder(1, 1)"
            }, RTC5Wrap.Calls);
            Assert.Equal(3, scanner.GetCommandPosX());

            RTC5Wrap.EncoderX = 5000;
            RTC5Wrap.EncoderY = 1000;
            double x, y, degreesX, degreesY;
            scanner.GetEncoder(out x, out y);
            // With the third argument true, counts are read as degrees: 5000 / 4000 × 360 is 450
            // and 1000 gives 90. Without it they are read as millimetres: 5000 × 2 / 1000 is 10
            // and 1000 gives 2.
            scanner.GetEncoder(out degreesX, out degreesY, true);
            Assert.Equal(new[] { 10.0, 2.0, 450.0, 90.0 }, new[] { x, y, degreesX, degreesY });
        }

        [Fact]
        public void EncoderRulesRejectResolutionsTheCardCannotTake()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            // Values that are too small or too large throw before reaching the card, yet 0 is
            // accepted and sent.
            Assert.Throws<ArgumentOutOfRangeException>(() => scanner.SetFlyX(0.001));
            Assert.Throws<ArgumentOutOfRangeException>(() => scanner.SetFlyX(20000));
            scanner.SetFlyX(0);
            Assert.Equal(new[] { "n_set_fly_x(1, 0)" }, RTC5Wrap.Calls);

            ScannerConfig config = Config(eRTCType.RTC5);
            config.MarkingOnTheFlyEncoderResolutionX = 0;
            config.MarkingOnTheFlyEncoderResolutionRotate = 0;
            scanner = Activate(config);
            // With X resolution 0, converting millimetres to counts divides by zero and throws.
            Assert.Throws<DivideByZeroException>(() => scanner.WaitForEncoderX(1));
            RTC5Wrap.EncoderX = 5000;
            double x, y;
            // With rotate resolution 0, reading in degrees gives 0 instead of throwing.
            scanner.GetEncoder(out x, out y, true);
            Assert.Equal(0, x);
        }

        [Fact]
        public void WobbleSettingsReachTheCard()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            // Amplitudes are multiplied by 1000 (0.5 becomes 500, 0.25 becomes 250), while
            // frequency and mode are sent unchanged.
            scanner.SetWobbelMode(true, 0.5, 0.25, 100, 1);
            // Turning wobble off sends the same call with frequency 0.
            scanner.SetWobbelMode(false, 0.5, 0.25, 100, 1);
            scanner.SetWobbelDirection(1, -1);
            // The vector values are sent as given, with no scaling.
            scanner.SetWobbelVector(0.5, 0.25, 10, 50);

            Assert.Equal(new[]
            {
                "n_set_wobbel_mode(1, 500, 250, 100, 1)",
                "n_set_wobbel_mode(1, 500, 250, 0, 1)",
                "n_set_wobbel_direction(1, 1, -1)",
                "n_set_wobbel_vector(1, 0.5, 0.25, 10, 50)"
            }, RTC5Wrap.Calls);
        }

        [Fact]
        public void CardStatusTimerAndReinitialisation()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            Assert.Equal(0u, scanner.ReadStatus());
            Assert.Equal(0u, scanner.GetMarkingInfo());
            // Open reloads the card DLL and returns 0; SelectCorrectionTable adds a trailing 0 to
            // the call.
            Assert.Equal(0u, scanner.Open());
            scanner.SelectCorrectionTable(2);
            Assert.Equal(new[] { "n_read_status(1)", "n_get_marking_info(1)", "init_rtc5_dll()", "n_select_cor_table(1, 2, 0)" }, RTC5Wrap.Calls);

            scanner.SaveAndRestartTimer();
            Thread.Sleep(100);
            // GetTime counts in seconds from SaveAndRestartTimer, so the 100 ms sleep reads at
            // least 0.1; the upper bound of 10 allows for a slow machine.
            Assert.InRange(scanner.GetTime(), 0.1, 10);

            ScannerConfig missingProgram = Config(eRTCType.RTC5);
            missingProgram.ProgramFile = Path.Combine(CardFolder, "missing");
            // Re-initialising with a missing program file fails with -3000000 and leaves a
            // non-zero last error, while a good config succeeds again on the same scanner.
            Assert.Equal(-3000000, scanner.Initialize(missingProgram));
            Assert.NotEqual(0u, scanner.GetLastError());
            Assert.Equal(0, scanner.Initialize(Config(eRTCType.RTC5)));

            RTC5Wrap.InitCode = 1;
            try
            {
                // A non-zero result from the card's init is passed straight back to the caller.
                // The finally block resets the shared static code so later tests can still
                // activate.
                Assert.Equal(1, scanner.Initialize(Config(eRTCType.RTC5)));
            }
            finally
            {
                RTC5Wrap.InitCode = 0;
            }
        }

        [Fact]
        public void SaveRecordWritesTheSignalRecording()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            SetTrigger(scanner);
            // The jump is queued as a list command so the recording holds it as the first sample,
            // with the laser column at 0.
            scanner.JumpAbs(1, 2, eFunctionType.LIST);
            scanner.MarkAbs(3, 4);
            scanner.SaveRecord("Signal");

            // The trigger reaches the card as the first call, with the four signals as indices 0
            // to 3.
            Assert.Equal("n_set_trigger4(1, 1, 0, 1, 2, 3)", RTC5Wrap.Calls[0]);
            // Rows are numbered from 1, positions are in bits, and AnalogOut1 reads 1 only for the
            // mark.
            Assert.Equal(new[]
            {
                "No.,Encoder0,Encoder1,AnalogOut1,AnalogOut2",
                "1,1000,2000,0,0",
                "2,3000,4000,1,0"
            }, SavedLines(scanner, RecordFolder));
        }

        [Fact]
        public void CoordinateRecordKeepsLaserOnSamplesAndAdvancesTheWeldId()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            SetTrigger(scanner);
            scanner.JumpAbs(1, 1, eFunctionType.LIST);
            scanner.MarkAbs(2.5, 2);
            scanner.MarkAbs(3, 3);
            scanner.JumpAbs(4, 4, eFunctionType.LIST);
            scanner.MarkAbs(5, 5);
            // Arguments: true selects the coordinate format, 7 and 8 are weld IDs used in turn,
            // and 3 is the sequence ID written on every row.
            scanner.SaveRecord("Coordinate", true, new List<int> { 7, 8 }, 3);

            // Only laser-on samples are kept, so both jumps are dropped. The jump to (4, 4) ends
            // the first weld, moving the next mark from weld ID 7 to 8. Positions are in
            // millimetres, and part and head columns show the same values here.
            Assert.Equal(new[]
            {
                "Sequence ID,Weld ID,Laser State(ON:1/OFF:0),Transition Offset(s),Part X(mm),Part Y(mm),Head X(mm),Head Y(mm)",
                "3,7,1,0,2.5,2,2.5,2",
                "3,7,1,0,3,3,3,3",
                "3,8,1,0,5,5,5,5"
            }, SavedLines(scanner, Path.Combine(RecordFolder, "Coordinate")));
        }

        [Fact]
        public void StackedRecordNumbersRowsAcrossRecordings()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            // Starts an empty stack, so rows from separate recordings are numbered in one series
            // when saved.
            scanner.InitializeRecord();
            SetTrigger(scanner);
            scanner.JumpAbs(1, 1, eFunctionType.LIST);
            scanner.MarkAbs(2, 2);
            scanner.StackRecord();
            SetTrigger(scanner);
            scanner.MarkAbs(3, 3);
            scanner.StackRecord();
            // The second recording's row continues the numbering as 3 instead of restarting at 1.
            scanner.SaveStackRecord("Stack");

            Assert.Equal(new[]
            {
                "No.,Encoder0,Encoder1,AnalogOut1,AnalogOut2",
                "1,1000,1000,0,0",
                "2,2000,2000,1,0",
                "3,3000,3000,1,0"
            }, SavedLines(scanner, RecordFolder));
        }

        [Fact]
        public void SaveRecordZipArchivesBothFilesOnAnEmptyDataFolder()
        {
            // Deletes the data folder so that saving the zip has to create its own folders from
            // scratch.
            if (Directory.Exists("TestData"))
            {
                Directory.Delete("TestData", true);
            }
            string meta = Path.Combine(CardFolder, "meta.csv");
            string coordinate = Path.Combine(CardFolder, "coordinate.csv");
            File.WriteAllText(meta, "meta");
            File.WriteAllText(coordinate, "coordinate");
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            scanner.SaveRecordZip(meta, coordinate);

            string archive = scanner.GetLatestFile(Path.Combine(RecordFolder, "LDDFileFormat"));
            // The archive name is LDDFileFormat, then an 8-digit and a 6-digit number, with the
            // .gpi extension.
            Assert.Matches(@"LDDFileFormat_\d{8}_\d{6}\.gpi$", archive);
            using (ZipArchive zip = new ZipArchive(File.OpenRead(archive)))
            {
                // Entries are stored by file name only, in the order the two paths were passed.
                Assert.Equal(new[] { "meta.csv", "coordinate.csv" }, zip.Entries.Select(e => e.Name));
                Assert.Equal("coordinate", new StreamReader(zip.Entries[1].Open()).ReadToEnd());
            }
        }

        [Fact]
        public void SettingsCarryThePropertyEditorAttributes()
        {
            Type type = typeof(ScannerConfig);
            // These attributes drive the property editor; ConnConfig is hidden, and memory1 gets a
            // readable display name.
            Assert.False(type.GetProperty("ConnConfig").GetCustomAttribute<BrowsableAttribute>().Browsable);
            Assert.Equal("List1 Memory Size", type.GetProperty("memory1").GetCustomAttribute<DisplayNameAttribute>().DisplayName);
            Assert.Equal("File", type.GetProperty("ProgramFile").GetCustomAttribute<CategoryAttribute>().Category);
            Assert.NotNull(type.GetProperty("CorrectionFile").GetCustomAttribute<InputFilePathAttribute>());
        }

        [Theory]
        [InlineData(eRTCType.RTC5)]
        [InlineData(eRTCType.RTC6)]
        public void ActivationFailsOnMissingFilesAndASecondActivateIsHarmless(eRTCType type)
        {
            ScannerConfig empty = Config(type);
            // An empty path fails just as a missing file does: each of the three configs returns
            // -3000000 and leaves the scanner inactive.
            empty.LaserCorrectionFile = "";
            ScannerConfig missingCorrection = Config(type);
            missingCorrection.CorrectionFile = Path.Combine(CardFolder, "missing.ct5");
            ScannerConfig missingProgram = Config(type);
            missingProgram.ProgramFile = Path.Combine(CardFolder, "missing");
            foreach (ScannerConfig config in new[] { empty, missingCorrection, missingProgram })
            {
                Scanner failed = new Scanner("Scanner");
                Assert.Equal(-3000000, failed.Activate(config));
                Assert.False(failed.IsActivated);
            }

            Scanner scanner = Activate(Config(type));
            // Activating again while already active returns 0 and sends nothing to the card.
            Assert.Equal(0, scanner.Activate(Config(type)));
            Assert.Empty(Calls(type));
        }

        [Fact]
        public void BeforeActivationCommandsDoNothing()
        {
            ScannerConfig config = Config(eRTCType.RTC5);
            // The empty program path makes activation fail; its return value is ignored here, and
            // the test only checks what follows.
            config.ProgramFile = "";
            Scanner scanner = new Scanner("Scanner");
            scanner.Activate(config);
            RTC5Wrap.Calls.Clear();

            scanner.JumpAbs(1, 1);
            scanner.SetLaserTiming(20000, 1, 1);
            double x, y;
            scanner.GetXYPos(out x, out y);
            Assert.Empty(RTC5Wrap.Calls);
            // Commands sent while inactive are dropped and never reach the card, and GetXYPos
            // reports (0, 0).
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { x, y });
            Assert.Equal(0u, scanner.ReadStatus());
            // Initialize on a scanner that was never activated returns -4000000, unlike the
            // -3000000 for a missing file.
            Assert.Equal(-4000000, scanner.Initialize(Config(eRTCType.RTC5)));
            Assert.Equal(config.memory1, scanner.GetListSpace());
        }

        [Fact]
        public void WaitForListTaskCompletedEndsWhenStoppedOrTimedOut()
        {
            Scanner scanner = Activate(Config(eRTCType.RTC5));
            // Console output is captured to check the wait messages; the finally block puts the
            // console back so later tests still write to it.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                scanner.WaitForListTaskCompleted(10, new SequenceContext { Stopped = true });
                scanner.WaitForListTaskCompleted(-1);
                scanner.WaitForListTaskCompleted(10, new SequenceContext());
            }
            finally
            {
                Console.SetOut(console);
            }
            // Across the three waits, the stopped context gives exactly one forced-exit message
            // and exactly one timeout message appears, so neither case is reported twice.
            Assert.Single(Regex.Matches(output.ToString(), "SCANNER_WAIT_LIST_COMPLETE_FORCED_EXIT"));
            Assert.Single(Regex.Matches(output.ToString(), "ERR_SCANNER_TIMEOUT_FOR_LIST_CMP"));
        }
    }
}
