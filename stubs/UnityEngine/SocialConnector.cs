// Stand-in for the SocialConnector share plug-in: the phone's share sheet logs what it was handed.
using System.IO;
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl)
        {
            string image = textureUrl + " (missing)";
            if (File.Exists(textureUrl))
            {
                Texture2D png = Texture2D.Decode(File.ReadAllBytes(textureUrl));
                image = $"{textureUrl} ({png.width}x{png.height} PNG)";
            }
            Debug.Log($"Share: text \"{text}\", url \"{url}\", image {image}");
        }
    }
}
