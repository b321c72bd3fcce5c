/*
 * Pairs a MessageCmd with JSON text that Parse<K> deserializes through JsonUtility.
 */
using UnityEngine;

public class NetMessage
{
    public MessageCmd cmd;

    public string data;

    public NetMessage()
    {
    }

    public K Parse<K>()
    {
        return JsonUtility.FromJson<K>(data);
    }
}
