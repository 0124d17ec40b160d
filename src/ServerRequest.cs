/*
 * Holds the state of one WWW request: its handle, the received bytes, its state and its retry
 * settings. Virtual hooks let subclasses run the request, handle errors and complete it.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class ServerRequestConstant
{
    /// <summary>
    /// Defaults copied into each new request's Tries and RetryWait.
    /// </summary>
    public const int DefaultTries = 4;
    public const int defaultRetryWait = 3;
}

public class ServerRequest
{
    public ServerRequest ()
    {
        // Field initializers run before this body, so the clamp applies to the default and keeps
        // Tries within 0 to 5.
        if (Tries < 0)
            Tries = 0;
        if (Tries > 5)
            Tries = 5;
    }

    public WWW Www;
    public byte[] Data;

    public ServerRequestState State;
    public int Tries = ServerRequestConstant.DefaultTries;
    public int RetryWait = ServerRequestConstant.defaultRetryWait;


    public virtual bool HandleError ()
    {
        return false;
    }

    public virtual void SetData (byte[] data)
    {
        // Null or empty payloads throw, and the previous Data stays unchanged.
        if (data == null || data.Length == 0)
        {
            throw new Exception("Empty data received");
        }

        Data = data;
    }

    public byte[] GetData ()
    {
        return Data;
    }

    public virtual void Completed ()
    {
    }

    public virtual bool Run ()
    {
        return true;
    }

    public virtual void Reset ()
    {
        // Returns the request to Initial with no data; Tries and RetryWait are left unchanged.
        Data = null;
        State = ServerRequestState.Initial;
    }
}
