/*
 * Appends time-stamped lines to a text log, named by a relative path, when logging is on. InitLog
 * sets the switch and, if enabled, truncates the file and writes a header. LogEnable starts false,
 * so nothing is written until InitLog(true) is called.
 */
using System;

namespace RENMEVIO
{
    public class IxmeZaNetLogger
    {
        // logger properties
        public static bool LogEnable = false;
        public static string LogFileName = "Ixmeza_NET_Log.log";

        /// <summary>
        /// Appends a time stamped line to the log file.
        /// </summary>
        public static void LogString(string strToLog)
        {
            if (!LogEnable)
                return;

            System.DateTime dt = System.DateTime.Now;

            // Fields are not zero-padded, so a time of 9 h 7 min 3 s 45 ms is written as 9:7:3:45,
            // followed by a tab and the text.
            System.IO.File.AppendAllText(LogFileName, dt.Year + "-" + dt.Month + "-" + dt.Day
                                + "," + dt.Hour + ":" + dt.Minute + ":" + dt.Second + ":" + dt.Millisecond + "\t" + strToLog + "\n");
        }

        public static void LogString(string functionName, string strToLog)
        {
            if (!LogEnable)
                return;

            string strOut = functionName + ": " + strToLog;
            LogString(strOut);
        }

        public static void InitLog(bool Enable)
        {
            LogEnable = Enable;
            if (!LogEnable)
                return;

            System.IO.File.WriteAllText(LogFileName, "////// IxmeZa_NET_Log /////////\n");
        }


    }

}
