/*
 * Runs each request as a coroutine that waits for its WWW download. On success it stores the bytes
 * and marks the request Completed; on failure it marks it Error and retries after RetryWait
 * seconds while Tries remain, then calls CompletionFailed.
 */
using System.Collections;
using UnityEngine;

public class UniversalServerNegotiator : MonoBehaviour
{
    public void Request(ServerRequest request)
    {
        request.Reset();
        // When Run returns false, no coroutine starts.
        if (request.Run())
        {
            Debug.Log("REQUEST " + request);
            StartCoroutine(RequestCoroutineMethod(request));
        }
    }

    private IEnumerator RequestCoroutineMethod(ServerRequest request)
    {
        yield return request.Www;
        try
        {
            // A null or empty error counts as success, and HandleError returning true lets a
            // response that carries an error go on as a success.
            if (request.Www.error != null && request.Www.error != string.Empty && !request.HandleError())
            {
                throw new System.Exception("Receive error : " + request.Www.error);
            }
            request.SetData(request.Www.bytes);
            request.Completed();
            // State is set before CompletionSuccessfull, so an exception there still switches it
            // to Error and triggers a retry.
            request.State = ServerRequestState.Completed;
            CompletionSuccessfull(request);
        }
        catch (System.Exception e)
        {
            Debug.Log("          Error : " + request.ToString() + " " + e.Message);
            request.State = ServerRequestState.Error;
        }
        if (request.State == ServerRequestState.Error)
        {
            Retry(request);
        }

        yield break;
    }

    protected virtual void Retry(ServerRequest request)
    {
        // With Tries at 2, a request is attempted up to three times before CompletionFailed.
        if (request.Tries > 0)
        {
            Debug.Log("     Retry : " + request);
            request.Tries -= 1;
            request.Reset();
            StartCoroutine(RetryCoroutineMethod(request));
        }
        else
        {
            CompletionFailed(request);
        }
    }

    private IEnumerator RetryCoroutineMethod(ServerRequest request)
    {
        yield return new WaitForSeconds(request.RetryWait);
        Request(request);
        yield break;
    }

    protected virtual void CompletionSuccessfull(ServerRequest request)
    {
    }

    protected virtual void CompletionFailed(ServerRequest request)
    {
    }
}
