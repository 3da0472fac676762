using System;
using System.Text;

namespace GBMSGUI_Example_Cs
{
    /// <summary>
    /// Goes through the flat GBMSGUI_* entry points of 013 for one session: the language and the
    /// capture window's placement, a four-finger slap and a rolled finger, their qualities, the
    /// fingers of the slap, and the end of the session. Every answer is printed.
    /// </summary>
    class Program
    {
        /// <summary>JALBELIX_SO_SLAP_4_RIGHT and JALBELIX_SO_ROLL_RIGHT_INDEX.</summary>
        const uint RightSlap4 = 23;
        const uint RolledRightIndex = 12;
        const int Nfiq = 1;
        const int Nfiq2 = 2;

        /// <summary>Prints the call's result, and the component's error code when it failed.</summary>
        static int Report(string call, int result)
        {
            Console.WriteLine(call + " returned " + result + (result != 0 ? ", error code " + Module1.GBMSGUI_GetErrorCode() : ""));
            return result;
        }

        static void ScannerStarted()
        {
            Console.WriteLine("Scanner started");
        }

        /// <summary>The first argument is the language of the capture window (en, it, de, fr, es); en by default.</summary>
        static unsafe void Main(string[] args)
        {
            string language = args.Length > 0 ? args[0] : "en";
            fixed (byte* cultureName = Encoding.ASCII.GetBytes(language + "\0"))
            {
                Report("GBMSGUI_SetLanguage(" + language + ")", Module1.GBMSGUI_SetLanguage((sbyte*)cultureName));
            }
            Report("GBMSGUI_SetWindowSizeAndPosition", Module1.GBMSGUI_SetWindowSizeAndPosition(40, 40, 640, 600, false));
            GlobalObjects.AfterStartCallback = new GBMSGUI_NET.GBMSGUI.AfterStartCallback(ScannerStarted);

            fixed (char* personId = "PERSON-0001")
            {
                if (Report("GBMSGUI_StartSession", Module1.GBMSGUI_StartSession(0, personId, 0)) != 0)
                    return;
            }

            byte[] image = new byte[1600 * 1500];
            int sizeX, sizeY, dpi, quality;
            foreach (uint scannedObject in new[] { RightSlap4, RolledRightIndex })
            {
                fixed (byte* buffer = image)
                {
                    if (Report("GBMSGUI_Acquire(" + scannedObject + ")",
                        Module1.GBMSGUI_Acquire(scannedObject, 0, buffer, (uint)image.Length, &sizeX, &sizeY, &dpi)) != 0)
                        continue;
                }
                Console.WriteLine("  image " + sizeX + " x " + sizeY + " at " + dpi + " dpi");
                if (Report("GBMSGUI_GetIAFISQuality(" + scannedObject + ", NFIQ)", Module1.GBMSGUI_GetIAFISQuality(scannedObject, Nfiq, &quality)) == 0)
                    Console.WriteLine("  NFIQ " + quality);
                if (Report("GBMSGUI_GetIAFISQuality(" + scannedObject + ", NFIQ2)", Module1.GBMSGUI_GetIAFISQuality(scannedObject, Nfiq2, &quality)) == 0)
                    Console.WriteLine("  NFIQ2 " + quality);
            }

            for (int index = 0; index < 4; index++)
            {
                bool available;
                int left, top, right, bottom, reason;
                if (Report("GBMSGUI_GetSegmentationResult(" + index + ")", Module1.GBMSGUI_GetSegmentationResult(index, Nfiq, &available,
                    &left, &top, &right, &bottom, &reason, &quality, null, 0, &sizeX, &sizeY, &dpi)) != 0)
                    continue;
                Console.WriteLine(available ? "  finger " + index + ": box " + left + "," + top + " - " + right + "," + bottom + ", NFIQ " + quality
                    : "  finger " + index + ": unavailable, reason " + reason);
            }

            Report("GBMSGUI_StopSession", Module1.GBMSGUI_StopSession());
        }
    }
}
