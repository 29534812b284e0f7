/*
 * Callback through which an audio player reports a change, with a reason code and position.
 */
namespace dradevex.music {

public interface IAudioPlayerCb {
void OnAudioPlayerChanged(int reason, double position);
}
}
