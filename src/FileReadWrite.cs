/*
 * Saves and loads text in a single file. On iPhone, InitFilePath points filePath at a Documents
 * folder beside the app data folder; on other platforms the relative saveStuff.txt is kept.
 * InitFilePath must run before reads and writes for that path to take effect.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class FileReadWrite : MonoBehaviour 
{
	static string filePath = "saveStuff.txt";

	public static void InitFilePath () {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			filePath = Application.dataPath;
			filePath = filePath.Substring(0, filePath.LastIndexOf("/")) + "/Documents/saveStuff.txt";
		}
	}
	
    public static bool WriteStringToFile (string data) {
        try {
            using StreamWriter srw  = new StreamWriter(filePath, false);
            srw.Write(data);
            srw.Close();
            return true;
        } catch (System.Exception) {
            // Any I/O error yields false instead of throwing.
            return false;
        }
    }
  
    public static UnityScript.Lang.Array ReadFileToStrings () {
        UnityScript.Lang.Array strings = new UnityScript.Lang.Array();
        try {
            using var sr = new StreamReader(filePath);
 
            while (true) {
                var line = sr.ReadLine();
                if (line == null) break;
                strings.Add(line);
            }
            sr.Close();
            return strings;
        } catch (System.Exception) {
            // On error, this returns whatever lines were read before the failure, possibly none.
            return strings;
        }
    }
}
