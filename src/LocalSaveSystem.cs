/*
 * Stores objects in PlayerPrefs as JSON strings keyed by the id from a LocalSaveIDAttribute on
 * their type. Each entry point looks up that attribute first and, when it is missing, logs an
 * error and does nothing else. Save serializes with Json.NET; Load reads the string back and
 * deserializes it into T.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;
using System.Reflection;

// 1 : 1 패턴
public class LocalSaveIDAttribute : Attribute
{
    /// <summary>
    /// The PlayerPrefs key; two types given the same id overwrite each other's saved data.
    /// </summary>
    public string id = string.Empty;
    public LocalSaveIDAttribute(string id)
    {
        this.id = id;
    }
}

/// <summary>
/// 
/// PlayerPrefs를 이용한 Json Save/Load 체계
/// 
/// 
/// </summary>

public static class LocalSaveSystem
{
    public static bool Exist(object obj)
    {
        // Exist, Delete and Save take the id from the object's runtime type.
        LocalSaveIDAttribute attri = GetID(obj.GetType());
        if (attri == null)
        {
            Debug.LogError("LocalSaveSystem Exist error, LocalSaveIDAttribute need");
            return false;
        }

        string saveID = attri.id;
        return PlayerPrefs.HasKey(saveID);
    }

    public static void Delete(object obj)
    {
        LocalSaveIDAttribute attri = GetID(obj.GetType());
        if (attri == null)
        {
            Debug.LogError("LocalSaveSystem Delete error, LocalSaveIDAttribute need");
            return;
        }

        string saveID = attri.id;
        PlayerPrefs.DeleteKey(saveID);
    }

    // 객체 by serializing
    public static void Save(object obj)
    {
        LocalSaveIDAttribute attri = GetID(obj.GetType());
        if (attri == null)
        {
            Debug.LogError("LocalSaveSystem Save error, LocalSaveIDAttribute need");
            return;
        }

        string saveID = attri.id;

        string jsonStr = JsonConvert.SerializeObject(obj);
        PlayerPrefs.SetString(saveID, jsonStr);
    }

    public static T Load<T>() where T : class
    {
        // Load takes the id from T, so a derived object saved under its own attribute is not found
        // by loading its base type.
        LocalSaveIDAttribute attri = GetID(typeof(T));
        if (attri == null)
        {
            Debug.LogError("LocalSaveSystem Load error, LocalSaveIDAttribute need");
            return null;
        }

        string saveID = attri.id;
        string jsonStr = PlayerPrefs.GetString(saveID);
        return JsonConvert.DeserializeObject<T>(jsonStr);
    }

    private static LocalSaveIDAttribute GetID(Type objType)
    {
        // inherit is true, so a derived type without its own attribute uses its base type's id;
        // the first attribute returned is the one used.
        object[] attris = objType.GetCustomAttributes(typeof(LocalSaveIDAttribute), true);

        foreach (var attri in attris)
        {
            return attri as LocalSaveIDAttribute;
        }

        return null;
    }
}
