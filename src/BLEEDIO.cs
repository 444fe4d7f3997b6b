/*
 * Static file helpers that check for and delete files, create folders, build per-platform paths
 * from Application.dataPath and load image files into textures. GetReadWritePath calls
 * CreateFolder, so its folder exists on return, while GetReadOnlyPath only builds a string.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class BLEEDIO : MonoBehaviour
{
    public static bool IsFileExists(string fullpathname)
    {
        return File.Exists(fullpathname);
    }

    public static void DeleteFile(string fullpathname)
    {
        File.Delete(fullpathname);
    }

    public static void CreateFolder(string path)
    {
        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }
    }

    public static string GetReadWritePath(string subfolder)
    {
        string path = Application.dataPath;
        // Two trailing segments are cut off, e.g. "/a/b/Game_Data" becomes "/a/b", then "/a".
        path = path.Substring(0, path.LastIndexOf('/'));
        path = path.Substring(0, path.LastIndexOf('/'));
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            path += "/UserData/";
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            path += "/UserData/";
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            path += "/Documents/";
        else if (Application.platform == RuntimePlatform.Android)
            path = Application.persistentDataPath + "/DP/UserData/";
        else
            path += "/UserData/";
        // Every branch above ends in a slash, so subfolder is appended without adding a separator.
        path += subfolder;
        CreateFolder(path);
        return path;
    }

    public static string GetReadOnlyPath(string subfolder)
    {
        string path = Application.dataPath;
        // Only one segment is cut here; macOS and Windows cut a second one below, and other
        // platforms keep just this one.
        path = path.Substring(0, path.LastIndexOf('/'));
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            path = path.Substring(0, path.LastIndexOf('/'));
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            path = path.Substring(0, path.LastIndexOf('/'));
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            path = "/private" + path;
        else if (Application.platform == RuntimePlatform.Android) {
            // Android returns a relative path, unlike the rooted paths the other branches produce.
            path = "RuntimeAssets/" + subfolder;
            return path;
        }
        path += "/RuntimeAssets/" + subfolder;
        return path;
    }

    public static Texture2D ReadTexture(string pathname)
    {
        Texture2D tex = null;
        if (File.Exists(pathname)) {
            byte[] b = File.ReadAllBytes(pathname);
            // The 4x4 size is only a starting value; LoadImage resizes the texture to the decoded
            // image. A missing file returns null.
            tex = new Texture2D(4, 4);
            tex.LoadImage(b);
        }
        return tex;
    }
}
