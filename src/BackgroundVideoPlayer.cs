using UnityEngine;
using UnityEngine.Video;

// The component responsible for displaying the video canvas on the main menu (or anywhere else it's used)
public class BackgroundVideoPlayer : MonoBehaviour
{
    [HeaderAttribute("Video Parameters")]
    // Array containing all video clip file types that should be played on the video canvas
    public VideoClip[] videoClips;
    // Boolean determine if the video element should begin playing immediately on Awake
    public bool playOnAwake;
    private int videoClipIndex;

    [HeaderAttribute("Component References")]
    // The VideoPlayer component that displays the background video
    private VideoPlayer videoPlayer;

    // Initialize references to required components
    void Awake()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }

    // Preload the video to allow it to play immediately if the play or pause logic events are triggered
    void Start()
    {
        // Release frees the render texture's contents before a new clip is assigned.
        videoPlayer.targetTexture.Release();
        // The int overload of Random.Range excludes the maximum, so any index from 0 to Length - 1
        // can be picked. videoClips must hold at least one clip.
        videoPlayer.clip = videoClips[UnityEngine.Random.Range(0, videoClips.Length)];

        // Play the videoPlayer immediately on start if the boolean option is selected to do so
        if (playOnAwake)
        {
            PlayVideo();
        }
    }

    // Trigger handler that is designed to switch the play/pause state of the video player
    public void PlayPause()
    {
        if(videoPlayer.isPlaying)
        {
            PauseVideo();
        }
        else
        {     
            PlayVideo();
        }
    }

    // Begin playing the video element
    void PlayVideo()
    {
        videoPlayer.Play();
    }

    // Pause playback of the video on the background canvas
    void PauseVideo()
    {
        videoPlayer.Pause();
    }
}
