/*
 * Video playback contract that loads a VideoReference, supports pause with optional rewind, and
 * offers resume, stop, rewind, reset and unload.
 */
namespace AlreTor.BLL.Media;

public interface IVideoPlayer
{
    bool PictureInPictureEnabled { get; set; }

    bool IsPaused { get; }

    void Set(VideoReference video);
    void Reset();

    void Pause();
    void Pause(bool rewind);

    void Resume();

    void Stop();

    void Rewind();

    void Unload();
}
