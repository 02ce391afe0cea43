/*
 * Writes text to files and reads it back. Most methods build the path by joining a folder and a
 * file name with a backslash and adding an extension. Each method opens its own StreamReader or
 * StreamWriter, finishes within the call and closes it, so no state is shared. The writers
 * overwrite an existing file rather than appending to it.
 */
using System.IO;
using System.Collections;

namespace Dashboard
{
    public class FoldersFiles // Functions for basic and common folder manipulation tasks. 
    {
        public FoldersFiles()
        {

        }

        #region FILE MANIPULATION - FIRSTLINE/LINES/MULTILINES - Writes/Reads Files | Reads/Constructs ArrayLists
		
		/// <summary>
		/// The extension is appended exactly as given, without a dot, unlike the multi-line writer
		/// and fileReadLines, so pass ".txt" here but "txt" there.
		/// </summary>
		public void fileWriterSingleLine(string sPath, string sFileName, string sExtension, string sFileContents)
        {
            StreamWriter oStreamWriter = new StreamWriter(sPath + "\\" + sFileName + sExtension);
            oStreamWriter.WriteLine(sFileContents);
            oStreamWriter.Close();
            oStreamWriter.Dispose();
        }
        public void fileWriterMultiLine(string sPath, string sFileName, string sExtension, ArrayList arlFileContents)
        {
            StreamWriter oStreamWriter = new StreamWriter(sPath + "\\" + sFileName + "." + sExtension);
            // Every item must be a string; any other item throws InvalidCastException during the
            // loop.
            foreach (string LineOfString in arlFileContents)
                oStreamWriter.WriteLine(LineOfString);
            oStreamWriter.Close();
            oStreamWriter.Dispose();
        }

        public string readFileFirstLine(string sFilePathName) // reads only first line of given file
        {
            string sReadFile = "";
            StreamReader oStreamReader = new StreamReader(sFilePathName);
            // An empty file returns null, because ReadLine returns null at end of stream.
            sReadFile = oStreamReader.ReadLine(); // only read the first line of the file
            oStreamReader.Close();
            oStreamReader.Dispose();
            return sReadFile;
        }
        public ArrayList fileReadLines(string sPath, string sFileName, string sExtension) // reads all lines into an ArrayList
        {
            ArrayList arlFileReadLines = new ArrayList();
            string sFilePathName = sPath + "\\" + sFileName + "." + sExtension;

            if (File.Exists(sFilePathName))
            {
                StreamReader oStreamReader = new StreamReader(sFilePathName);
                string TextReaderLine = oStreamReader.ReadLine();
                while (TextReaderLine != null)
                {
                    arlFileReadLines.Add(TextReaderLine);
                    TextReaderLine = oStreamReader.ReadLine();
                }
                oStreamReader.Close();
                oStreamReader.Dispose();
            }
            else
                arlFileReadLines.Add("<File not found>");

            return arlFileReadLines;
        }

        #endregion

    }
}
