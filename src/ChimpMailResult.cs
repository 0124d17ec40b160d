/*
 * Data shape that JsonUtility fills from a subscription response body.
 */
using UnityEngine;

public class ChimpMailResult
{
	public string status;

	public int code;

	public string name;

	public string error;
}
