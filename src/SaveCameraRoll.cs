/*
 * Saves a Texture2D as a timestamped PNG into the device photo gallery. On Android, SaveProcess
 * writes it under the public DCIM folder, waits until the file exists and asks the media scanner
 * to index it. SaveProcessiOS writes it to persistent storage and hands the path to native
 * functions that play the shutter sound and copy it to the album. DidImageWriteToAlbum takes the
 * native result and deletes that temporary file on success, using tmpFilePath from SaveProcessiOS.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class SaveCameraRoll : MonoBehaviour {
	private string tmpFilePath;

	/// <summary>
	/// Both externs bind to native functions linked into the iOS player through __Internal.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _PlaySystemShutterSound ();
	//writeImageToAlbum
	[DllImport("__Internal")]
	private static extern void _WriteImageToAlbum (string path);
	
	public System.Collections.IEnumerator SaveProcess(Texture2D tex, Action callback)
	{
		// Set filepath
		byte[] bytes = tex.EncodeToPNG ();
		// The name is built from year through second, so two saves in the same second get the same
		// name.
		string filename = System.DateTime.Now.ToString ("yyyyMMddHHmmss") + ".png";

		Debug.Log("MediaDirWriteFileProcess");

		// On any other platform the coroutine ends here and callback is never called.
		if (Application.platform != RuntimePlatform.Android) {
			yield break;
		}
		using (var jcEnvironment = new AndroidJavaClass ("android.os.Environment")) {
			using (var joPublicDir = jcEnvironment.CallStatic<AndroidJavaObject> ("getExternalStoragePublicDirectory", jcEnvironment.GetStatic<string> ("DIRECTORY_DCIM"))) {
				
				string outputPath = joPublicDir.Call<string>("toString");
				Debug.Log("MediaDir:" + outputPath);
				// The PNG goes into DCIM/100ANDRO, made where the device lacks it, so gallery apps list it.
				outputPath += "/100ANDRO/" + filename;
				Directory.CreateDirectory (Path.GetDirectoryName (outputPath));
				File.WriteAllBytes (outputPath, bytes);
				yield return new WaitForEndOfFrame();
				// Polls once per frame until the written file is visible, then requests a scan so
				// gallery apps pick it up.
				while(!File.Exists(outputPath)) {
					Debug.Log("NoFile:" + outputPath);
					yield return new WaitForEndOfFrame();
				}
				Debug.Log("MediaDirWriteFileOK:" + outputPath);
				scanFile(outputPath, null);
			}
		}

		callback ();
	}





	private static void scanFile (string path, string mimeType)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (var cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (var obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				using (var obj_context = obj_Activity.Call<AndroidJavaObject> ("getApplicationContext")) {
					using (var cls_MediaScannerConnection = new AndroidJavaClass ("android.media.MediaScannerConnection")) {
						using (var jcEnvironment = new AndroidJavaClass ("android.os.Environment")) {
							using (var joPublicDir = jcEnvironment.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory")) {
								Debug.Log("scanFile:" + path);
								string[] mimeTypes = (mimeType != null) ? new string[] { mimeType } : null; 
								// The scanner gets the application context, the single path,
								// optional MIME types and no completion listener, so scan
								// completion is not reported back.
								cls_MediaScannerConnection.CallStatic( "scanFile", obj_context, new string[] { path }, mimeTypes, null );
							}
						}
					}
				}
			}
		}
		// The activity indicator stops once the scan is requested, not when scanning finishes.
		Handheld.StopActivityIndicator ();
	}

	public System.Collections.IEnumerator SaveProcessiOS(Texture2D tex, Action callback)
	{
		
		// Set filepath
		byte[] bytes = tex.EncodeToPNG ();
		string filename = System.DateTime.Now.ToString ("yyyyMMddHHmmss") + ".png";
		// Kept in a field so DidImageWriteToAlbum can delete the file later; a second save before
		// then replaces the path.
		tmpFilePath = Application.persistentDataPath + "/" + filename;

		string outputPath = tmpFilePath;
		File.WriteAllBytes (outputPath, bytes);
		yield return new WaitForEndOfFrame();

		while(!File.Exists(outputPath)) {
			Debug.Log("NoFile:" + outputPath);
			yield return new WaitForEndOfFrame();
		}

		// WriteFile
		_PlaySystemShutterSound ();
		// The album write runs on the native side, and callback runs straight after the request,
		// before DidImageWriteToAlbum reports back.
		_WriteImageToAlbum (outputPath);

		callback ();
	}


	/// <summary>
	/// Polls each frame until tmpFilePath exists, then calls callback.
	/// </summary>
	private System.Collections.IEnumerator WaitUntilFinishedWriting(Action callback)
	{
		while(!File.Exists(this.tmpFilePath))
		{
			Debug.Log(">>>>> Temporary Screenshot have not been written yet.");
			yield return null;
		}
		Debug.Log(">>>> Temporary Screenshot have been Written.");
		callback ();
	}

	/// <summary>
	/// A null or empty message means success, and the temporary PNG is deleted. Any other text is
	/// logged and the file is left in place.
	/// </summary>
	public void DidImageWriteToAlbum(string errorDescription)
	{
		if(string.IsNullOrEmpty(errorDescription))
		{
			Debug.Log(">>>>> Image have been Written To Album Successfully.");
			Debug.Log(">>>>> Delete Temporary Screenshot.");
			if( File.Exists(this.tmpFilePath) ) File.Delete(this.tmpFilePath);
		}
		else
		{
			Debug.Log(">>>>> An Error Occured. Error Description is..."+errorDescription);
		}
	}
}
