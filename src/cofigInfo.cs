/*
 * Parses a JSON object's state and comment fields into a new instance.
 */
using System;
using UnityEngine;

//兑换码服务器返回的数据
[Serializable]
public class cofigInfo
{
    public int state;
    public string comment;

    public static cofigInfo CreateFromJSON(string json)
    {
        return JsonUtility.FromJson<cofigInfo>(json);
    }
}
