/*
 * Picks a card type from the command line, fills a ScannerConfig with fixed speeds, laser timing
 * and card files, and then drives one Scanner through its full life, printing each result to the
 * console. The list draws a closed 10 by 10 square from (5,5) with the recorder running, and after
 * it finishes the example reads the position back and reports where the recording was saved.
 */
using System;
using System.Configuration;
using System.IO;

namespace AuroraLaserScanner.Example
{
    /// <summary>
    /// Does the host's part: activates the scanner on the card named by the first argument (SIMUL,
    /// RTC5 or RTC6), runs one recorded list, saves the recording and deactivates.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            // With no argument the example runs in simulation, so it needs no card.
            string card = args.Length > 0 ? args[0] : "SIMUL";
            string cardFolder = Path.Combine("stubs", "card");
            // Any argument other than RTC6 selects the RTC5 type, including SIMUL, where
            // IsDeviceSimul is also set. An unknown name such as "X" gives a real RTC5 setup.
            ScannerConfig config = new ScannerConfig
            {
                Type = card == "RTC6" ? eRTCType.RTC6 : eRTCType.RTC5,
                IsDeviceSimul = card == "SIMUL",
                ScaleXYFactor = 1000,
                ScaleZFactor = 1000,
                JumpSpeed = 2000,
                MarkSpeed = 500,
                LaserPeriod = 20000,
                Laser1PulseWidth = 5,
                ProgramFile = Path.Combine(cardFolder, "program"),
                CorrectionFile = Path.Combine(cardFolder, "correction.ct5"),
                LaserCorrectionFile = Path.Combine(cardFolder, "laser_correction.ct5")
            };

            Scanner scanner = new Scanner("Scanner");
            Console.WriteLine("Activate: {0}", scanner.Activate(config));

            scanner.SetStartList(eListNo.LIST1);
            // The trigger is set after the list is opened and before the first move, so the
            // recording covers every jump and mark of the square. The period and signals come from
            // the config's defaults, because this example does not set them.
            scanner.SetTrigger(config.RecordPeriod, config.RecordSignalType1, config.RecordSignalType2, config.RecordSignalType3, config.RecordSignalType4);
            // Only the first jump passes LIST explicitly. MarkAbs takes no type argument.
            scanner.JumpAbs(5, 5, eFunctionType.LIST);
            scanner.MarkAbs(15, 5);
            scanner.MarkAbs(15, 15);
            scanner.MarkAbs(5, 15);
            scanner.MarkAbs(5, 5);
            scanner.SetEndList();
            scanner.ExecuteList(eListNo.LIST1);
            // The list must be closed with SetEndList before ExecuteList. The wait then blocks
            // until the list task completes, with 10 as the limit, so the position read below is
            // taken after the square is finished.
            scanner.WaitForListTaskCompleted(10);

            double x, y;
            scanner.GetXYPos(out x, out y);
            Console.WriteLine("Position: ({0}, {1}), command position: ({2}, {3})", x, y, scanner.GetCommandPosX(), scanner.GetCommandPosY());

            scanner.SaveRecord("Example");
            // ConfigurationManager returns null when DATA_PATH is missing from the app settings,
            // and Path.Combine then throws ArgumentNullException. Only the console line about the
            // record fails, because SaveRecord has already run.
            string recordFolder = Path.Combine(ConfigurationManager.AppSettings.Get("DATA_PATH"), "_device", "_scanner", "Record");
            Console.WriteLine("Record: {0}", scanner.GetLatestFile(recordFolder));

            scanner.Deactivate();
        }
    }
}
