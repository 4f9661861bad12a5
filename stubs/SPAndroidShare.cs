// Stand-in for the device share plug-in (StuckPixel.SPAndroidShare): only the members the game calls, written from its
// callers. Plain: no screen is read and nothing leaves the program; what would be shared is printed. The start says
// whether the storage permission is granted and which SDK level the device has.
using UnityEngine;

namespace StuckPixel
{
    /// <summary>
    /// Shares screenshots. PermissionGranted (false by default) and SdkLevel (23 by default) are the start's settings.
    /// </summary>
    public static class SPAndroidShare
    {
        public static bool PermissionGranted { get; set; }
        public static int SdkLevel { get; set; } = 23;

        public static bool CheckPermissions()
        {
            return PermissionGranted;
        }

        /// <summary>
        /// The device asks the player; the answer is the start's to give (PermissionGranted).
        /// </summary>
        public static void AskPermission()
        {
            Debug.Log("[Share] asks for permission to read the screen");
        }

        public static int GetSDKLevel()
        {
            return SdkLevel;
        }

        /// <summary>
        /// A blank RGBA picture of the rect: four bytes a pixel.
        /// </summary>
        public static byte[] GetScreenBytes(Rect rect)
        {
            return new byte[(int)rect.width * (int)rect.height * 4];
        }

        public static void ShareByteArray(byte[] bytes, string title, string text, bool useScreenDialog)
        {
            Debug.Log("[Share] \"" + title + "\" \"" + text + "\" with a picture of " + bytes.Length + " bytes");
        }

        public static void ShareScreenBytes(string title, string text, bool useScreenDialog)
        {
            ShareByteArray(GetScreenBytes(new Rect(0, 0, Screen.width, Screen.height)), title, text, useScreenDialog);
        }
    }
}
