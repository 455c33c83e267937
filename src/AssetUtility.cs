/*
 * Builds asset paths under BuildRes, platform-specific StreamingAssets URLs and persistent-data
 * file paths, and stores objects in persistent data as UTF-8 JSON. SaveData serializes with
 * JsonUtility and hands the bytes to WriteFile; LoadData checks the file exists, reads it through
 * ReadFile, parses it back and reports success through its bool. Every persistent path goes
 * through GetFullPersistentPath, so one subPath given to SaveData, LoadData and RemoveData names
 * the same file. ReadFile and WriteFile log IOExceptions and return null or false instead of
 * throwing.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class AssetUtility
{
    public static string GetUIFormAsset(string assetName)
    {
        // No extension or separator is added, so GetUIFormAsset("Login") gives
        // "BuildRes/UI/UIForms/Login".
        return string.Format("BuildRes/UI/UIForms/{0}", assetName);
    }

    public static string GetModelAsset(string assetName)
    {
        return string.Format("BuildRes/Models/{0}", assetName);
    }

    public static string GetResConfigAsset(string assetName)
    {
        return string.Format("BuildRes/Config/{0}", assetName);
    }

    public static string GetMaterialAsset(string assetName)
    {
        return string.Format("BuildRes/Models/Materials/{0}", assetName);
    }

    public static string GetStreamingUrl()
    {
        string _DownLoadUrl = "";
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                _DownLoadUrl = Application.streamingAssetsPath + "/";
                break;
            case RuntimePlatform.IPhonePlayer:
                _DownLoadUrl = "file://" + Application.streamingAssetsPath + "/";
                break;
            case RuntimePlatform.Android:
                _DownLoadUrl = "jar:file://" + Application.dataPath + "!/assets/";
                break;
        }
        return _DownLoadUrl;
    }
    
    public static string GetFileName(string fullPath)
    {
        return Path.GetFileName(fullPath);
    }
    
    public static string GetExtension(string fullPath)
    {
        return Path.GetExtension(fullPath);
    }
    
    public static string GetFileNameWithoutExtension(string fullPath)
    {
        return Path.GetFileNameWithoutExtension(fullPath);
    }

    public static string GetFullPersistentPath(string subPath)
    {
        // "save/player.json" becomes persistentDataPath + "/save/player.json"; a subPath starting
        // with a slash would give a double slash.
        return Application.persistentDataPath + '/' + subPath;
    }

    /// <summary>
    /// Returns false with obj set to default(T) when the file is absent or unreadable, or its JSON
    /// cannot be parsed.
    /// </summary>
    public static bool LoadData<T>(string subPath, out T obj)
    {
        string _path = GetFullPersistentPath(subPath);
        Debuger.Log(_path);
        
        if (File.Exists(_path))
        {
            var _bytes = ReadFile(_path);

            try
            {
                // A failed read leaves _bytes null, which lands in the catch below.
                var _jsonText = Encoding.UTF8.GetString(_bytes);
                obj = JsonUtility.FromJson<T>(_jsonText);
                return true;
            }
            catch (Exception _e)
            {
                Debug.LogException(_e);
                obj = default(T);
                return false;
            }
        }
        else
        {
            obj = default(T);
            return false;
        }
    }

    public static void SaveData<T>(string subPath, T obj)
    {
        var _jsonText = JsonUtility.ToJson(obj);
        var _path = GetFullPersistentPath(subPath);

        try
        {
            // WriteFile's bool result is dropped, so a save that fails with an IOException is only
            // logged inside WriteFile; any other exception is logged here.
            WriteFile(_path, Encoding.UTF8.GetBytes(_jsonText));
        }
        catch (Exception _ex)
        {
            Debug.LogException(_ex);
        }
    }

    public static void RemoveData(string subPath)
    {
        var _path = GetFullPersistentPath(subPath);
        
        if (File.Exists(_path))
        {
            // When the file is absent nothing happens, so removing data that was never saved is
            // harmless.
            File.Delete(_path);
        }
    }

    public static byte[] ReadFile(string path)
    {
        if (!File.Exists(path))
        {
            // LoadData checks existence first, so this null mostly arises when the file disappears
            // between the two checks.
            return null;
        }

        try
        {
            using FileStream _fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] _data = new byte[_fs.Length];
            _fs.Read(_data, 0, (int)_fs.Length);
            _fs.Close();
            return _data;
        }
        catch (IOException _exc)
        {
            // Only IOException is caught; other exceptions, such as access denial, reach the
            // caller.
            Debuger.Log(string.Format("Read file : {0} occur some error. log : {1}", path, _exc.StackTrace));

            return null;
        }
    }

    public static bool WriteFile(string path, byte[] bytes)
    {
        try
        {
            var _directoryPath = Path.GetDirectoryName(path);
        
            // Creating the directory first lets a subPath with new folders be written; an existing
            // directory is left as is.
            Directory.CreateDirectory(_directoryPath);
        
            using FileStream _fs = new FileStream(path, FileMode.Create);
            // FileMode.Create replaces any existing file, so older, longer content is not left
            // behind.
            _fs.Write(bytes, 0, bytes.Length);
            _fs.Close();

            return true;
        }
        catch (IOException _exc)
        {
            Debuger.Log(string.Format("Write file : {0} occur some error. log : {1}", path, _exc.StackTrace));

            return false;
        }
    }
}
