/*
 * Root of the JSON text parsed by JsonUtility in GrownUps; the field names must match the JSON
 * keys.
 */
using System;
using UnityEngine;

[Serializable]
public class GrownUpData
{
	public string CacheVersion;

	public GrownUpLanguage[] GrownUpStuff;
}
