/*
 * Singleton event hub that maps each Info_id to a multicast handler; adding to an existing id
 * combines delegates, and removing the last one drops the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageManager : Singleton<MessageManager>
{
    private Dictionary<Info_id, Action<object>> dic_msg = new Dictionary<Info_id, Action<object>>();

    public void EventListen(Info_id name, Action<object> action)
    {
        if (dic_msg.ContainsKey(name))
        {
            dic_msg[name] += action;
        }
        else
        {
            dic_msg.Add(name, action);
        }
    }

    public void RemoveListen(Info_id name, Action<object> action)
    {
        if (dic_msg.ContainsKey(name))
        {
            dic_msg[name] -= action;
            if (dic_msg[name] == null)
            {
                dic_msg.Remove(name);
            }
        }
    }

    /// <summary>
    /// The params array is passed as the single object argument, so handlers receive an object[],
    /// which is empty when no values are given.
    /// </summary>
    public void Sendmessage(Info_id name, params object[] message)
    {
        if (dic_msg.ContainsKey(name))
        {
            dic_msg[name]?.Invoke(message);
        }
    }
}
