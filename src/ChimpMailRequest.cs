/*
 * Sends prepared bytes and headers to a URL as a retryable server request that also carries an
 * email address, with Tries set to 3 and RetryWait to 5.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ChimpMailRequest : ServerRequest
{
	public ChimpMailRequest(string url, byte[] data, string mail, Dictionary<string, string> headers)
	{
		this.m_Url = url;
		this.m_Data = data;
		this.m_Email = mail;
		this.Tries = 3;
		this.RetryWait = 5;
		this.m_Headers = headers;
	}

	/// <summary>
	/// Counts the error as handled when the response body decodes as UTF-8 and parses as a
	/// ChimpMailResult; if either step throws, it returns false. The parsed value is not inspected.
	/// </summary>
	public override bool HandleError()
	{
		try
		{
			string responseText = Encoding.UTF8.GetString(base.Www.bytes);
			ChimpMailResult chimpMailResult = JsonUtility.FromJson<ChimpMailResult>(responseText);
			return true;
		}
		catch (Exception)
		{
		}
		return false;
	}

	/// <summary>
	/// Starting the request only creates the WWW object on the base, so this returns true every
	/// time.
	/// </summary>
	public override bool Run()
	{
		base.Www = new WWW(this.m_Url, this.m_Data, this.m_Headers);
		return true;
	}

	public string GetMail()
	{
		return this.m_Email;
	}

	public override string ToString()
	{
		return "subscribe " + this.m_Email;
	}

	protected string m_Url;

	protected byte[] m_Data;

	protected string m_Email;

	protected Dictionary<string, string> m_Headers;
}
