// Stand-in for the phone's Android side (AndroidJavaClass/AndroidJavaObject): answers just the calls the game
// makes for saving a picture, and only on Android. External storage is a folder sdcard/ under persistentDataPath,
// holding the camera folder DCIM.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly string value;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android) throw new NotSupportedException("AndroidJavaObject is only supported on Android");
            this.className = className;
            value = args.Length > 0 ? args[0] as string : null;
        }

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T GetStatic<T>(string fieldName) => (T)Invoke(fieldName, null);

        static string Sdcard => Path.Combine(Application.persistentDataPath, "sdcard");

        object Invoke(string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "android.os.Environment.DIRECTORY_DCIM":
                    return "DCIM";
                case "android.os.Environment.getExternalStoragePublicDirectory":
                    string dir = Path.Combine(Sdcard, (string)args[0]);
                    // Creates the folder, which Android's getExternalStoragePublicDirectory does
                    // not do; the real call only returns the path.
                    Directory.CreateDirectory(dir);
                    return new AndroidJavaObject("java.io.File", dir);
                case "android.os.Environment.getExternalStorageDirectory":
                    return new AndroidJavaObject("java.io.File", Sdcard);
                case "java.io.File.toString":
                    return value;
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getApplicationContext":
                    return new AndroidJavaObject("android.content.Context");
                case "android.media.MediaScannerConnection.scanFile":
                    // Only logs the paths, whereas the real scanFile passes them to the media
                    // scanner.
                    Debug.Log("MediaScanner: " + string.Join(", ", (string[])args[1]));
                    return null;
            }
            // Unlisted members throw here, whereas the real class calls into Java.
            throw new NotSupportedException(className + "." + member);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
