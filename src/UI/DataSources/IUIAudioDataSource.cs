/*
 * Audio entry points for the UI. Sound-effect requests go by event ID, optionally tied to an
 * IAudioObject; speech goes by a uint locID; and tag-based UI event sounds return a bool. Each
 * sound-effect request carries an allowInBoot flag, and GetAudioService exposes the underlying
 * service.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Audio;
    using Carbon.Audio.Unity;

    public interface IUIAudioDataSource : IUIDataSource
    {
        void RequestSFX(WwiseObjectIDWrapper eventID, IAudioObject audioObject, bool allowInBoot);
        void RequestSFX(WwiseObjectIDWrapper eventID, bool allowInBoot);

        void PauseSFX(WwiseObjectIDWrapper eventID);

        void RequestSpeech(uint locID);
        void StopSpeech();

        bool RequestUIEventSFX(AudioTag audioTag, int uiEventType, bool allowInBoot);
        bool RequestUIEventSFX(AudioTag audioTag, int uiEventType, IAudioObject audioObject, bool allowInBoot);

        IAudioService GetAudioService();
    }

}
