using System;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The settings of this build: data/Settings.json beside the program, one JSON object. A module's
/// settable values are a section of it named after the module ("VersionMgr": { "krKaKao": false … }).
/// </summary>
public static class GameSettings
{
    private static JsonData root;

    private static JsonData Root
    {
        get
        {
            if (root == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("Settings");
                root = asset == null ? new JsonData() : JsonMapper.ToObject(asset.text);
            }
            return root;
        }
    }

    /// <summary>
    /// Sets each field of target that the section names to the value written there; a field the
    /// section does not name keeps its value.
    /// </summary>
    public static void Apply(object target, string section)
    {
        if (!Root.IsObject || !Root.ContainsKey(section))
        {
            return;
        }
        JsonData values = Root[section];
        foreach (string name in values.Keys)
        {
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null)
            {
                Debug.LogWarning("Settings.json: " + section + " has no setting " + name);
                continue;
            }
            field.SetValue(target, ValueOf(values[name], field.FieldType));
        }
    }

    private static object ValueOf(JsonData value, Type type)
    {
        if (value.IsObject || value.IsArray)
        {
            return JsonMapper.ToObject(value.ToJson(), type);
        }
        if (value.IsBoolean)
        {
            return (bool)value;
        }
        if (value.IsString)
        {
            return (string)value;
        }
        object number = value.IsDouble ? (double)value : value.IsLong ? (long)value : (object)(int)value;
        return Convert.ChangeType(number, type);
    }
}
