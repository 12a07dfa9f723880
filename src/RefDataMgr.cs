using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads the config tables: every class derived from RefTable reads data/Config/&lt;its name&gt;.json
/// (RefCard from data/Config/RefCard.json). A table with no file stays empty.
/// A column of an enum type may hold the member's name ("ShowHand") or its number; a name the
/// enum lacks reads as the value 0. The loading window (EnterGameWindow) shows the progress, a
/// ProcessLoad_Refdata message a table.
/// </summary>
public class RefDataMgr : PluginSingleton<RefDataMgr>
{
    private static readonly HashSet<Type> namedEnums = new HashSet<Type>();

    public IEnumerator Init()
    {
        List<Type> types = new List<Type>(typeof(RefDataMgr).Assembly.GetTypes()).FindAll(t => !t.IsAbstract && TableOf(t) != null);
        // The language table first: the loading window's texts come from it. The window then shows
        // the progress a table a frame.
        types.Remove(typeof(RefLanguage));
        types.Insert(0, typeof(RefLanguage));
        for (int i = 0; i < types.Count; i++)
        {
            Type type = types[i];
            Type table = TableOf(type);
            if (i == 1)
            {
                BaseWindowWrapper<EnterGameWindow>.instance.ShowChecking();
            }
            WinMsg.SendMsg(WinMsgType.ProcessLoad_Refdata, i + 1, types.Count, (i + 1) / (float)types.Count);
            yield return null;
            TextAsset asset = Resources.Load<TextAsset>("Config/" + type.Name);
            if (asset == null)
            {
                Debug.LogWarning("RefDataMgr: no data/Config/" + type.Name + ".json, the table stays empty");
                continue;
            }
            ReadEnumNames(type);
            try
            {
                table.GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { asset.text });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("RefDataMgr: data/Config/" + type.Name + ".json: " + e.InnerException.Message);
            }
        }
    }

    /// <summary>
    /// The RefTable&lt;TKey, T&gt; a class derives from, or null.
    /// </summary>
    private static Type TableOf(Type type)
    {
        for (Type t = type.BaseType; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(RefTable<,>))
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Lets the enum columns of a row type (and lists of them) be written by member name.
    /// </summary>
    private static void ReadEnumNames(Type row)
    {
        foreach (FieldInfo field in row.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
            if (type.IsEnum && namedEnums.Add(type))
            {
                typeof(RefDataMgr).GetMethod("ReadNames", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type).Invoke(null, null);
            }
        }
    }

    private static void ReadNames<E>() where E : struct
    {
        JsonMapper.RegisterImporter<string, E>(name =>
        {
            E value;
            if (!Enum.TryParse(name, out value))
            {
                Debug.LogWarning("RefDataMgr: " + typeof(E).Name + " has no member " + name);
            }
            return value;
        });
    }
}
