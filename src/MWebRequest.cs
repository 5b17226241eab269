/*
 * Coroutine helpers for HTTP GET. Each one sends the request and waits for it. On a network or
 * HTTP error it logs the error and never calls the callback. Otherwise it logs the body and passes
 * a texture, the request or the body text to the callback. Callers run them through
 * StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class MWebRequest : SingletonMonoBehaviour<MWebRequest> {

	private int TimeOut = 10;

	public IEnumerator GetTextureRequest(System.Action<Texture> callback, string url)
	{
		using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url))
		{
			// UnityWebRequest.timeout is in seconds, so a request is aborted after 10 seconds.
			www.timeout = this.TimeOut;
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);
				callback( ((DownloadHandlerTexture)www.downloadHandler).texture );
			}
		}
	}

	public IEnumerator GetRequest(System.Action<UnityWebRequest> callback, string url)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(url))
		{
			www.timeout = this.TimeOut;
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);
				// The request is disposed when the using block ends, right after the callback
				// returns, so the callback must not keep it.
				callback(www);
			}
		}
	}

	public IEnumerator GetRequest(System.Action<string> callback, string url)
	{
		using (UnityWebRequest www = UnityWebRequest.Get(url))
		{
			www.timeout = this.TimeOut;
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);
				callback(www.downloadHandler.text);
			}
		}
	}
}
