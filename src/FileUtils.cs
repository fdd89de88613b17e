/*
 * Reads and writes text files named "<name>.<extension>" directly in the persistent data folder,
 * and can seed such a file from a bundled Resources text asset of the same name.
 */
using UnityEngine;
using System.IO;

public class FileUtils {

    public FileUtils() {       
    }

    /// <summary>
    /// Only checks for the file; unlike DataUtils it never creates the folder.
    /// </summary>
    public static bool Exists(string fileName, string fileExtension) {
        string path = Application.persistentDataPath + "/" + fileName + "." + fileExtension;                      
        FileInfo fileInfo = new FileInfo(path);

        return fileInfo.Exists;
    }

    /// <summary>
    /// The Resources name has no extension; the copy gets fileExtension appended, so "TeamsInfo"
    /// with "json" writes TeamsInfo.json.
    /// </summary>
    public static void CopyToPersistentDataPath(string fileName, string fileExtension) {
        TextAsset data = (TextAsset) Resources.Load(fileName, typeof(TextAsset));
        // Copy file        
        Save(data.text, fileName, fileExtension);
    }

    /// <summary>
    /// Opening the reader throws if the file does not exist, so callers need the file to be there
    /// first.
    /// </summary>
    public static string Load(string fileName, string fileExtension) {
        Debug.Log("loading... "+fileName);
        string path = Application.persistentDataPath + "/" + fileName + "." + fileExtension;      
		string textFromFile = null;
        using (TextReader tr = new StreamReader(path)) {
			try
			{
				textFromFile = tr.ReadToEnd();
			}
			catch(System.OutOfMemoryException)
			{
				Debug.LogError("Out of memory detected loading "+fileName+"."+fileExtension+".");
				if(fileName == "LockedPowerUps" && File.Exists (path))
				{
					File.Delete(path);
					MenuManager.Instance.LoadPowerUpsInfo();
					textFromFile =  tr.ReadToEnd();
				}
			}
        }
		return textFromFile;
    }

    /// <summary>
    /// File.CreateText overwrites any existing file of the same name.
    /// </summary>
    public static void Save(string textToStore, string fileName, string fileExtension) {
        string path = Application.persistentDataPath + "/" + fileName + "." + fileExtension;       
        using (TextWriter tw = File.CreateText(path)) {
            tw.Write(textToStore);
        }
    }
}
