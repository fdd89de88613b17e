/*
 * Saves and loads text as .json files in the app's persistent data folder, keyed by a file name.
 * It also rebuilds a Match from deserialized JSON and returns shuffled copies of lists. Every path
 * goes through GetPath, which creates the folder when it is missing.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class DataUtils
{
    private static string currentFilePath = Application.persistentDataPath + "/";

    /// <summary>
    /// Holds the text from the last Retrieve, or null if that file was missing; shared by all
    /// callers.
    /// </summary>
    public static string ObjectTray { get; private set; }

    public static void Store(string objectToStore, string fileName)
    {
        string filePath = GetPath(fileName);

        //Writes JSON data to file
        using (TextWriter tw = File.CreateText(filePath))
        {
            tw.Write(objectToStore);
        }
    }

    /// <summary>
    /// Returns the file's whole content, or null when the file does not exist.
    /// </summary>
    public static string Retrieve(string _fileName)
    {
        Debug.Log(".... " + _fileName);
        string filePath = GetPath(_fileName);
        FileInfo fileInfo = new FileInfo(filePath);
        if (fileInfo.Exists)
        {
            //Reads saved data from file
            using (TextReader tr = new StreamReader(filePath))
            {
                ObjectTray = tr.ReadToEnd();
            }
        }
        else
        {
            ObjectTray = null;
            Debug.Log(filePath + " not found");
        }
        return ObjectTray;
    }

    /// <summary>
    /// Removes any existing file first, then writes the new text.
    /// </summary>
    public static void Update(string objectToUpdate, string fileName)
    {
        string filePath = GetPath(fileName);
        FileInfo fileInfo = new FileInfo(filePath);
        if (fileInfo.Exists)
        {
            Delete(fileName);
        }
        Store(objectToUpdate, fileName);
    }

    public static void Delete(string fileName)
    {
        string filePath = GetPath(fileName);
        FileInfo fileInfo = new FileInfo(filePath);
        if (fileInfo.Exists)
        {
            fileInfo.Delete();
        }
        else
        {
            // A missing file is only logged, not thrown.
            Debug.LogError("You can not delete " + filePath + " because it does not exist.");
        }
    }

    /// <summary>
    /// Builds "&lt;persistentDataPath&gt;/&lt;objectId&gt;.json", so "ChallengesInfo" maps to
    /// ChallengesInfo.json.
    /// </summary>
    private static string GetPath(string objectId)
    {
        string filePath = currentFilePath + objectId + ".json";

        DirectoryInfo dirInfo = new DirectoryInfo(currentFilePath);

        if (!dirInfo.Exists)
        {
            dirInfo.Create();
        }

        return filePath; 
    } 

    /// <summary>
    /// Teams are resolved by ID through CompetitionManager, so its team list must be loaded; the
    /// scores must already be boxed ints or the casts throw.
    /// </summary>
    public static Match DeserializeMatch(IDictionary matchData)
    {
        IDictionary localData = (IDictionary) matchData["Local"];
        IDictionary visitorData = (IDictionary) matchData["Visitor"];

        Team local = CompetitionManager.Instance.GetTeamWithID((string)localData["ID"]);
        Team visitor = CompetitionManager.Instance.GetTeamWithID((string)visitorData["ID"]);

        Match match = new Match()
        {
            Local = local,
            Visitor = visitor,
            ScoreLocal = (int)matchData["ScoreLocal"],
            ScoreVisitor = (int)matchData["ScoreVisitor"]
        };

        return match;
    } 

    /// <summary>
    /// Moves a random remaining element to the result until none remain, so each element appears
    /// once and the input list is left unchanged. Random.Range with ints excludes the upper bound,
    /// so rIndex is always a valid index.
    /// </summary>
    public static List<T> ShuffleList<T>(List<T> input)
    {
        List<T> ingredientsCopy = new List<T>(input);
        List<T> result = new List<T>();
        while (ingredientsCopy.Count > 0)
        {
            int rIndex = Random.Range(0, ingredientsCopy.Count);
            result.Add(ingredientsCopy[rIndex]);
            ingredientsCopy.RemoveAt(rIndex);
        }
        return result;
    }
}
