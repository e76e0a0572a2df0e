/*
 * Writes and reads whole text files. Writing replaces any existing file. Reading swallows
 * exceptions and returns an empty string when the file can't be opened or read.
 */
using System.IO;
using UnityEngine;

public class FileReadWriteManager
{

    public void WriteTextFile(string pathAndName, string stringData)
    {
        FileInfo textFileInfo = new FileInfo(pathAndName);

        if (textFileInfo.Exists) {
            // Deleting first makes the new file hold only stringData.
            textFileInfo.Delete();
        }

        StreamWriter textFileStreamWriter = textFileInfo.CreateText();

        textFileStreamWriter.Write(stringData);

        textFileStreamWriter.Close();
    }

    public string ReadTextFile(string pathAndName)
    {
        string fileContent = string.Empty;
        
        try {
            StreamReader textFileStreamReader = File.OpenText(pathAndName);

            fileContent = textFileStreamReader.ReadToEnd();

            textFileStreamReader.Close();
        } catch (System.Exception) {
        } 


        return fileContent;
    }
}
