/*
 * Keeps the live fight views keyed by sid, plus a separate list of guardian views; lookups return
 * null for an unknown sid, and only Clear empties the guardian list.
 */
using System.Collections.Generic;

/// <summary>
/// The fight's views by sid, and the guardians' views.
/// </summary>
public class ObjectViewMgr : Singleton<ObjectViewMgr>
{
    public Dictionary<int, BaseObject> objectViewList = new Dictionary<int, BaseObject>();
    public List<GuardianObject> guardianViewList = new List<GuardianObject>();

    public void AddObject(BaseObject obj)
    {
        // Assigns through the indexer, so a second object with the same sid replaces the first
        // instead of throwing.
        objectViewList[obj.sid] = obj;
    }

    public void AddGuardianObject(GuardianObject obj)
    {
        guardianViewList.Add(obj);
    }

    public void RemoveObject(int sid)
    {
        objectViewList.Remove(sid);
    }

    public BaseObject GetObject(int sid)
    {
        BaseObject obj;
        objectViewList.TryGetValue(sid, out obj);
        return obj;
    }

    public T GetObject<T>(int sid) where T : BaseObject
    {
        // Null both when the sid is unknown and when the object is not a T.
        return GetObject(sid) as T;
    }

    /// <summary>
    /// The views of type T on one side.
    /// </summary>
    public List<T> GetGroupList<T>(FightGroupType groupType) where T : Actor
    {
        // Builds a new list on each call, in the dictionary's enumeration order; objects that are
        // not T are skipped.
        List<T> list = new List<T>();
        foreach (BaseObject obj in objectViewList.Values)
        {
            T actor = obj as T;
            if (actor != null && actor.groupType == groupType)
            {
                list.Add(actor);
            }
        }
        return list;
    }

    public void Clear()
    {
        objectViewList.Clear();
        guardianViewList.Clear();
    }
}
