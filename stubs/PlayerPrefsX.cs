// Stand-in for PlayerPrefsX (the community script that keeps arrays in PlayerPrefs): bool arrays only, kept as a string of 0s and 1s.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool[] GetBoolArray(string key) => PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();

    public static void SetBoolArray(string key, bool[] boolArray) => PlayerPrefs.SetString(key, string.Concat(boolArray.Select(b => b ? '1' : '0')));
}
