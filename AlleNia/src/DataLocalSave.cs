/*
 * Saves instrument data to binary files under Dat\yyyyMM in the working directory. The paths and
 * date are fixed when the class is first used. SetWorkDir creates the month folder, and
 * DeleteDatFile removes every month folder except the current and previous one. Per instance,
 * OpenDatFile must run first: it creates the next numbered file for an instrument and day.
 * WriteFileHead then writes a 1000-byte header at offset 0, and WriteDatFile appends
 * length-prefixed records. CloseDatFile closes the file and marks it read-only. Failures are
 * logged and swallowed, so callers get no exception.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Quavito.AlleNia;

namespace Quavito.AlleNia
{
    public class DataLocalSave
    {
        private static string curPath = Directory.GetCurrentDirectory();
        /// <summary>
        /// Read once, so every folder and file name keeps the start date for the life of the
        /// process, even past midnight.
        /// </summary>
        private static DateTime curDate = DateTime.Now;
        /// <summary>
        /// Month is zero-padded: a start in March 2024 gives Dat\202403.
        /// The paths are joined with Path.Combine: DeleteDatFile compares them as strings with the
        /// names Directory.GetDirectories gives back, which use the system's separator.
        /// </summary>
        private static string curWorkDir = Path.Combine(Path.Combine(curPath, "Dat"), string.Format("{0:d}{1:d2}", curDate.Year, curDate.Month));


        private FileStream fileStream = null;
        private BinaryWriter fileWriter = null;
        private BinaryReader fileReader = null;
        string curFileName;
        public static void SetWorkDir()
        {
            if (!Directory.Exists(curWorkDir))
            {
                try
                {
                    Directory.CreateDirectory(curWorkDir);
                }
                catch (Exception e)
                {
                    // A failure is shown and logged but not rethrown, so later opens in curWorkDir
                    // can fail and are logged there.
                    MessageBox.Show(e.Message, @"异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ExceptionLog.WriteToLogFile(e);
                }
              
            }

        }


        /// <summary>
        /// Keeps curWorkDir and the previous month's folder and deletes every other subfolder of
        /// Dat. For example, started in March 2024 it keeps 202403 and 202402 and removes 202401.
        /// Any error stops the loop and is only logged.
        /// </summary>
        public static void DeleteDatFile()
        {
            DateTime lastMonthTime = curDate.AddMonths(-1);
            string lastMonth = string.Format("{0:d}{1:d2}", lastMonthTime.Year, lastMonthTime.Month);
            string curDatDir = Path.Combine(curPath, "Dat");
            string lastMonthDir = Path.Combine(curDatDir, lastMonth);
            try
            {
                string[] dirNames = Directory.GetDirectories(curDatDir);
                foreach (string dirname in dirNames)
                {
                    if ((dirname != curWorkDir) && (dirname != lastMonthDir))
                    {
                        string[] deleteFiles = Directory.GetFiles(dirname);
                        foreach (string deleteFile in deleteFiles)
                        {
                            // Clearing attributes first lets read-only files, which CloseDatFile
                            // leaves, be deleted.
                            File.SetAttributes(deleteFile, FileAttributes.Normal);
                            File.Delete(deleteFile);
                        }
                        // Recursive, so nested subfolders go too.
                        Directory.Delete(dirname, true);
                    }
                }
            }
            catch (Exception err)
            {
                 
                ExceptionLog.WriteToLogFile(err);
            }
        }

        /// <summary>
        /// Does nothing while a stream is open. Creates instrumentName_yyyyMMdd_NNN.txt, where NNN
        /// is one above the highest serial found for that day, or 001 if none exist.
        /// </summary>
        public void OpenDatFile(ref string instrumentName)
        {
            if (fileStream == null)
            {
                string tmpName = instrumentName + "_" + string.Format("{0:d}{1:d2}{2:d2}", curDate.Year, curDate.Month, curDate.Day);
                string strFilter = tmpName + "*.txt";

                try
                {
                    string[] tmpFiles = Directory.GetFiles(curWorkDir, strFilter);

                    string strFile = "";
                    int fileSerial = 0;

                    if (tmpFiles.GetLength(0) == 0)
                    {
                        fileSerial = 1;
                    }
                    else
                    {
                        // Zero-padded three-digit serials sort in numeric order up to 999. With
                        // _001 and _002 present, the last is _002, so the new file is _003.
                        Array.Sort(tmpFiles);
                        string maxFile = tmpFiles[tmpFiles.GetLength(0) - 1];
                        int start = 0;
                        int j = 0;
                        // When the loop ends, j is -1 and start is one past the last '.' in the
                        // path. The decrement makes start the index of that dot, and the three
                        // characters before it are the serial.
                        while (j != -1)
                        {
                            start = j + 1;
                            j = maxFile.IndexOf('.', start);
                        }

                        start -= 1;

                        string strNumber = maxFile.Substring(start - 3, 3);
                        // If those characters are not digits, this throws. The catch logs it and
                        // fileStream stays null.
                        fileSerial = Convert.ToInt32(strNumber);
                        fileSerial += 1;
                    }

                    strFile = tmpName + "_" + string.Format("{0:d3}", fileSerial) + ".txt";
                    // FileMode.Create truncates any file of that name. FileShare.Read lets others
                    // read the file while it is written.
                    fileStream = new FileStream(curWorkDir + "\\" + strFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                    curFileName = curWorkDir + "\\" + strFile;
                }
                catch(Exception err)
                {
                    
                    ExceptionLog.WriteToLogFile(err);
                }
            }
        }

        public void CloseDatFile()
        {

            if (fileWriter != null)
            {
                fileWriter.Close();
                fileWriter = null;
            }

            if (fileReader != null)
            {
                fileReader.Close();
                fileReader = null;
            }

            if (fileStream != null)
            {
                fileStream.Close();

                fileStream = null;

                try
                {
                    // Read-only is why DeleteDatFile resets attributes before deleting.
                    File.SetAttributes(curFileName, FileAttributes.ReadOnly);
                }
                catch (Exception err)
                {

                    ExceptionLog.WriteToLogFile(err);
                }
            }
        }

        /// <summary>
        /// Header layout: protocolType and enMode as 4-byte little-endian ints, instrumentType in
        /// ASCII zero-padded to 100 bytes, instrumentName in UTF-8 zero-padded to 300, then 592
        /// zero bytes, 4+4+100+300+592 = 1000. A longer string gets no padding and grows the
        /// header. With no open fileStream, the writer constructor throws and the error is only
        /// logged.
        /// </summary>
        public void WriteFileHead(int protocolType, ref string instrumentType, int enMode, ref string instrumentName)
        {
            try
            {
                if (fileWriter == null)
                {
                    fileWriter = new BinaryWriter(fileStream);
                }

                fileWriter.Seek(0, SeekOrigin.Begin);
                fileWriter.Write(protocolType);
                fileWriter.Write(enMode);

                // ASCIIEncoding writes '?' for each non-ASCII character, one byte each.
                ASCIIEncoding AEncode = new ASCIIEncoding();
                byte[] instrumentTypeArray = AEncode.GetBytes(instrumentType);
                int lenInstrumentType = 100;
                int lenInstrumentName = 300;
                int lenReserved = 592;
                fileWriter.Write(instrumentTypeArray);

                byte bZero = 0x00;

                for (int i = 0; i < lenInstrumentType - instrumentTypeArray.Length; i++)
                {
                    fileWriter.Write(bZero);
                }

                //UTF-8 File header for search-able instrument name and file name.
                Encoding encodingUTF8 = Encoding.GetEncoding("utf-8");
                byte[] instrumentNameArray = encodingUTF8.GetBytes(instrumentName);
                fileWriter.Write(instrumentNameArray);

                for (int i = 0; i < lenInstrumentName - instrumentNameArray.Length; i++)
                {
                    fileWriter.Write(bZero);
                }

                for (int i = 0; i < lenReserved; i++)
                {
                    fileWriter.Write(bZero);
                }
            }
            catch (Exception err)
            {
                
                ExceptionLog.WriteToLogFile(err);
            }
        }

        /// <summary>
        /// Appends one record at the end of the file: count as a 4-byte int, followed by the first
        /// count bytes of data.
        /// </summary>
        public void WriteDatFile(byte[] data, int count)
        {
            try
            {
                if (fileWriter == null)
                {
                    fileWriter = new BinaryWriter(fileStream);
                }

                fileWriter.Seek(0, SeekOrigin.End);
                fileWriter.Write(count);
                fileWriter.Write(data, 0, count);
            }
            catch(Exception err)
            {
               
                ExceptionLog.WriteToLogFile(err);
            }
        }

    
    }
}
