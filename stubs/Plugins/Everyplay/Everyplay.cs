// Stands in for the Everyplay SDK (screen recording and sharing): recording is supported, its state and calls are kept; a shared
// video is reported uploaded (nothing leaves the machine).
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
    public delegate void ReadyForRecordingDelegate(bool enabled);

    public delegate void ThumbnailTextureReadyDelegate(Texture2D texture, bool portrait);

    public delegate void ThumbnailReadyAtTextureIdDelegate(int textureId, bool portrait);

    public delegate void UploadDidStartDelegate(int videoId);

    public delegate void UploadDidProgressDelegate(int videoId, float progress);

    public delegate void UploadDidCompleteDelegate(int videoId);

    public delegate void WasClosedDelegate();

    static ReadyForRecordingDelegate readyForRecording;

    static bool setUp, recording, paused;

    static int videoId;

    static Texture2D thumbnailTarget;

    /// <summary>Each recording and sharing call, by name.</summary>
    public static readonly List<string> Calls = new List<string>();

    public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

    /// <summary>The SDK sets itself up once, on the first subscription, and reports ready a frame later.</summary>
    public static event ReadyForRecordingDelegate ReadyForRecording
    {
        add
        {
            readyForRecording += value;
            if (setUp) return;
            setUp = true;
            NativeMessages.Send(() => { if (readyForRecording != null) readyForRecording(true); });
        }
        remove { readyForRecording -= value; }
    }

    public static event ThumbnailTextureReadyDelegate ThumbnailTextureReady;

    public static event ThumbnailReadyAtTextureIdDelegate ThumbnailReadyAtTextureId;

    public static event UploadDidStartDelegate UploadDidStart;

    public static event UploadDidProgressDelegate UploadDidProgress;

    public static event UploadDidCompleteDelegate UploadDidComplete;

    public static event WasClosedDelegate WasClosed;

    public static bool IsRecordingSupported()
    {
        return true;
    }

    /// <summary>True from StartRecording to StopRecording, paused or not.</summary>
    public static bool IsRecording()
    {
        return recording;
    }

    public static bool IsPaused()
    {
        return paused;
    }

    public static void StartRecording()
    {
        Calls.Add("StartRecording");
        recording = true;
        paused = false;
    }

    public static void StopRecording()
    {
        Calls.Add("StopRecording");
        recording = false;
        paused = false;
    }

    public static void PauseRecording()
    {
        Calls.Add("PauseRecording");
        paused = recording;
    }

    public static void ResumeRecording()
    {
        Calls.Add("ResumeRecording");
        paused = false;
    }

    public static void SetThumbnailTargetTexture(Texture2D texture)
    {
        thumbnailTarget = texture;
    }

    /// <summary>Reports the target texture as filled, a frame later.</summary>
    public static void TakeThumbnail()
    {
        Calls.Add("TakeThumbnail");
        Texture2D texture = thumbnailTarget;
        if (texture != null)
            NativeMessages.Send(() => { if (ThumbnailTextureReady != null) ThumbnailTextureReady(texture, false); });
    }

    public static void SetMetadata(string key, object value)
    {
        Metadata[key] = value;
    }

    /// <summary>The sharing screen opens and the user shares: on the next frame the upload starts, progresses to 1 and
    /// completes, and the screen is closed.</summary>
    public static void ShowSharingModal()
    {
        Calls.Add("ShowSharingModal");
        int video = ++videoId;
        NativeMessages.Send(() => { if (UploadDidStart != null) UploadDidStart(video); });
        NativeMessages.Send(() => { if (UploadDidProgress != null) UploadDidProgress(video, 1f); });
        NativeMessages.Send(() => { if (UploadDidComplete != null) UploadDidComplete(video); });
        NativeMessages.Send(() => { if (WasClosed != null) WasClosed(); });
    }
}
