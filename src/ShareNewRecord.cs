/*
 * Shares a screenshot of a chosen RectTransform through the Android share plugin and handles the
 * permission detour. Share sets the static IsSharing flag and waits for the end of the frame
 * before capturing. Without permission it asks for it and sets _ask. When the app resumes,
 * OnApplicationPause logs a highscore share if one was in progress. On SDK 23 or above, it also
 * retries a full-screen share once if permission has since been granted.
 */
using System.Collections;
using DoozyUI;
using StuckPixel;
using UnityEngine;

public class ShareNewRecord : MonoBehaviour
{
    [SerializeField] private bool _ask;
    [SerializeField] RectTransform _rectTransform;
    [SerializeField] string _caption = "Check out my score!";

    public static bool IsSharing { get; private set; }

    public void Share()
    {
        IsSharing = true;

        StartCoroutine(WaitToShare());
    }

    private IEnumerator WaitToShare()
    {
        // Waiting for the end of the frame lets the capture read a fully rendered frame.
        yield return new WaitForEndOfFrame();

        if (SPAndroidShare.CheckPermissions())
        {
            com.ootii.Messages.MessageDispatcher.SendMessage(BBZ_Messages.OnPreShareScore, 0f);
            SPAndroidShare.ShareByteArray(SPAndroidShare.GetScreenBytes(RectTransformToScreenSpace(_rectTransform)), "New Record!", _caption, useScreenDialog: true);
        }
        else
        {
            // Remembers that permission was asked for, so the share can be retried when the app
            // resumes; returning from the permission dialog is not a share.
            IsSharing = false;
            _ask = true;
            SPAndroidShare.AskPermission();
        }
    }

    public static Rect RectTransformToScreenSpace(RectTransform transform)
    {
        // Scales the rect size by lossyScale and centres it on the position. For example, a
        // 200x100 rect at scale 0.5 placed at (300, 400) gives a 100x50 rect starting at (250,
        // 375).
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        return new Rect((Vector2)transform.position - (size * 0.5f), size);
    }

    void OnApplicationPause(bool paused)
    {
        // Resuming while IsSharing is set is counted as a share for analytics, together with the
        // top UI element's name and the song's highscore.
        if (!paused && IsSharing)
        {
            IsSharing = false;

            var highscoreKeeper = Singleton<SBB_Player>.Instance.GetPlayerComponent<IHighscoreKeeper>();
            var song = Singleton<SBB_Player>.Instance.GetPlayerComponent<ISongSelector>().SelectedSong;

            BBZ_Analytics.Instance.SharedHighscore(DoozyUI.UIManager.Instance.GetTopElementName(), highscoreKeeper.GetHighscore(song.Name));
        }

        // The permission retry below applies only from SDK level 23 upward.
        if (SPAndroidShare.GetSDKLevel() < 23)
            return;

        if (paused)
            return;

        if (!_ask)
            return;

        // _ask is cleared before the check, so each permission request leads to at most one retry.
        _ask = false;

        if (SPAndroidShare.CheckPermissions())
        {
            IsSharing = true;
            StartCoroutine(Screenshot());
        }
    }

    IEnumerator Screenshot()
    {
        yield return new WaitForEndOfFrame();

        SPAndroidShare.ShareScreenBytes("Check this!", "Look at my score!", useScreenDialog: true);
    }
}
