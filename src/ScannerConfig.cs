/*
 * Holds the settings for one scanner device, edited through a property grid whose display names,
 * categories and file path inputs come from the PropertyTools attributes. Scanner reads it in
 * DoActivate to choose the backend, decide simulation and check the files. When recording, Scanner
 * uses the RecordSignalType values as CSV column headers, uses ScaleXYFactor to convert
 * coordinates and reports memory1 as the list space while inactive.
 */
using Aurora.Api;
using PropertyTools.DataAnnotations;
using System;

namespace AuroraLaserScanner
{
    public class ScannerConfig : IDeviceConfig
    {
        /// <summary>
        /// RTC5 and RTC6 select hardware backends; any other value gets the simulator object while
        /// still counting as non-simulated.
        /// </summary>
        public eRTCType Type { get; set; }
        [Browsable(false)]
        public IConnConfig ConnConfig { get; set; } = null;

        /// <summary>
        /// DoActivate ORs this with the constructor's isSimul flag, so false here does not override
        /// a device constructed as simulated.
        /// </summary>
        [DisplayName("Simulation Mode (this device)")]
        public bool IsDeviceSimul { get; set; } = false;

        [SelectorStyle(SelectorStyle.ComboBox)]
        public eScannerNo ScannerId { get; set; } = eScannerNo.SCANNER_0;

        [PropertyTools.DataAnnotations.Category("Head")]
        public uint PrimaryHeadNo { get; set; } = 0;

        public uint SecondHeadNo { get; set; }

        [Category("Mode")]
        public uint ControlMode { get; set; } = 0;

        public eLaserMode LaserMode { get; set; }

        public uint LaserControl { get; set; }

        [Category("Laser Signal")]
        public eLaserSignal LaserSiganlPin2 { get; set; } = eLaserSignal.LASERON;

        public eLaserSignal LaserSiganlPin1 { get; set; } = eLaserSignal.LASER1;

        public eLaserSignal LaserSiganlPin9 { get; set; } = eLaserSignal.LASER2;

        [Category("Record Siganl")]
        public bool UseRecordSignal { get; set; } = false;

        /// <summary>
        /// These four name the CSV columns for waveform channels 1 to 4; the LDD export treats
        /// channel 3 as the laser state, so RecordSignalType3 must be a signal that is 0 while the
        /// laser is off.
        /// </summary>
        public eRecordSignal RecordSignalType1 { get; set; } = eRecordSignal.Encoder0;

        public eRecordSignal RecordSignalType2 { get; set; } = eRecordSignal.Encoder1;

        public eRecordSignal RecordSignalType3 { get; set; } = eRecordSignal.AnalogOut1;

        public eRecordSignal RecordSignalType4 { get; set; } = eRecordSignal.AnalogOut2;

        public uint RecordPeriod { get; set; } = 10;

        [Category("Scanner Delay")]
        public uint JumpDelay { get; set; }

        public uint MarkDelay { get; set; }

        public uint PolygonDelay { get; set; }

        /// <summary>
        /// LaserOnDelay is signed, unlike LaserOffDelay, matching the int first parameter of
        /// Scanner.SetLaesrDelay.
        /// </summary>
        [Category("Laser Delay")]
        public int LaserOnDelay { get; set; } = 0;

        public uint LaserOffDelay { get; set; } = 0;

        public uint LaserPeriod { get; set; }

        public uint Laser1PulseWidth { get; set; }

        [Category("Speed")]
        public uint MarkSpeed { get; set; }

        public uint JumpSpeed { get; set; }

        /// <summary>
        /// memory1 is also what Scanner.GetListSpace returns while the device is inactive.
        /// </summary>
        [Category("List Configuration")]
        [DisplayName("List1 Memory Size")]
        public uint memory1 { get; set; } = 800000;

        [DisplayName("List2 Memory Size")]
        public uint memory2 { get; set; } = 200000;

        /// <summary>
        /// Divides raw channel 1 and 2 samples into millimetres in the LDD export; the default 0
        /// must be replaced before that export gives finite values.
        /// </summary>
        public double ScaleXYFactor { get; set; } = 0;

        public double ScaleZFactor { get; set; } = 0;

        public uint FirstPulseKiller { get; set; } = 0;

        public bool Use3DMode { get; set; } = false;

        /// <summary>
        /// Hardware activation needs all three paths nonempty and needs CorrectionFile and
        /// LaserCorrectionFile to exist; simulation ignores them.
        /// </summary>
        [Category("File")]
        [InputFilePath]
        public string ProgramFile { get; set; } = null;

        [InputFilePath]
        public string CorrectionFile { get; set; } = null;

        [InputFilePath]
        public string LaserCorrectionFile { get; set; } = null;

        public bool UseEncoderFeedbackMode { get; set; } = false;

        [PropertyTools.DataAnnotations.Category("Marking On The Fly(MOTF)")]
        public bool UseMarkingOnTheFly { get; set; } = false;

        public double MarkingOnTheFlyEncoderResolutionX { get; set; } = 0;

        public double MarkingOnTheFlyEncoderResolutionY { get; set; } = 0;

        public double MarkingOnTheFlyEncoderResolutionRotate { get; set; } = 0;

        public double MarkingOnTheFlyRotateCenterX { get; set; } = 0;

        public double MarkingOnTheFlyRotateCenterY { get; set; } = 0;

        public double MarkingStartEncoderPositionX { get; set; }

        public double MarkingRangeMinX { get; set; } = 0;
        public double MarkingRangeMaxX { get; set; } = 0;
        public double MarkingRangeMaxY { get; set; } = 0;
        public double MarkingRangeMinRotate { get; set; } = 0;
        public double MarkingRangeMaxRotate { get; set; } = 0;

        public double MarkingOntheFlyOffsetX { get; set; } = 0;
        public double MarkingOntheFlyOffsetY { get; set; } = 0;
        public double MarkingOntheFlyParkingPositionX { get; set; } = 0;
        public double MarkingOntheFlyParkingPositionY { get; set; } = 0;

        public eWaitEncoderMode MarkingStartWaitMode { get; set; }

        public eOntheFlyCoordinate OnTheFlyCoordinate { get; set; }

        [PropertyTools.DataAnnotations.Category("Scan Area Size")]
        public double ScanXSize { get; set; } = 0;

        public double ScanYSize { get; set; } = 0;

        public double ScanZSize { get; set; } = 0;

        [Category("Scan Translation")]
        public double TranslationXOffset { get; set; } = 0;

        public double TranslationYOffset { get; set; } = 0;

        public double TranslationAngle { get; set; } = 0;

        [PropertyTools.DataAnnotations.Category("Ethernet Connection")]
        public eEthConfigLinkLossMode EthernetConfigLinkLoss { get; set; }

        public double FlySpeedInterlock { get; set; } = 0;

        public double RotaryEncoderOffset { get; set; } = 0;
        public double MOTFStageSpeed { get; set; } = 0;
    }
}
