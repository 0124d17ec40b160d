/*
 * Reads a bare JSON array. JsonUtility cannot read a top-level array, so the text is wrapped into
 * an object with one "Array" field first.
 */
using UnityEngine;

public static class JsonHelper
{
    public static T[] getJsonArray<T>(string json)
    {
        string newJson = "{ \"Array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.Array;
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Array;
    }
}
