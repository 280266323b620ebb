namespace AuroraLaserScanner
{
    /// <summary>
    /// Control card type selected by ScannerConfig.Type.
    /// </summary>
    public enum eRTCType
    {
        RTC5,
        RTC6
    }

    /// <summary>
    /// Card number; the card counts from 1.
    /// </summary>
    public enum eScannerNo
    {
        SCANNER_0 = 1
    }

    /// <summary>
    /// Card list number (list 1 or 2).
    /// </summary>
    public enum eListNo
    {
        LIST1 = 1,
        LIST2 = 2
    }

    /// <summary>
    /// COMMAND runs a call at once; LIST writes it into the open list.
    /// </summary>
    public enum eFunctionType
    {
        COMMAND,
        LIST
    }

    public enum eLaserMode
    {
    }

    /// <summary>
    /// 2-bit field values packed by ConfigLaserSignal.
    /// </summary>
    public enum eLaserSignal
    {
        LASERON = 0,
        LASER1 = 1,
        LASER2 = 2
    }

    /// <summary>
    /// Signals recorded by the trigger; the names are the record CSV's column headers.
    /// </summary>
    public enum eRecordSignal
    {
        Encoder0,
        Encoder1,
        AnalogOut1,
        AnalogOut2
    }

    public enum eWaitEncoderMode
    {
    }

    public enum eOntheFlyCoordinate
    {
        Linear,
        Rotate
    }

    public enum eEthConfigLinkLossMode
    {
    }

    public enum eEncoderWaitThroughMode
    {
    }

    /// <summary>
    /// Parking position types as ParkPosition and ParkReturn describe them.
    /// </summary>
    public enum eParkType
    {
        VirtualImage,
        ActualPosition
    }

    public enum ScannerError
    {
        OK = 0
    }
}
