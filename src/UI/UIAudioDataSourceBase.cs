/*
 * Declares, with no implementation, the audio requests a UI data source must serve: sound effects
 * by event ID, with or without a given audio object, UI-event sounds chosen by audio tag and event
 * type, speech start and stop, and access to the audio service.
 */
using Carbon.Audio;
using Carbon.Audio.Unity;

namespace Game.Common.UI
{
    public abstract class UIAudioDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIAudioDataSource
    {
        public abstract void RequestSFX(WwiseObjectIDWrapper eventID, IAudioObject audioObject, bool allowInBoot);
        public abstract void RequestSFX(WwiseObjectIDWrapper eventID, bool allowInBoot);
        public abstract void PauseSFX(WwiseObjectIDWrapper eventID);
        public abstract void RequestSpeech(uint locID);
        public abstract void StopSpeech();
        public abstract bool RequestUIEventSFX(AudioTag audioTag, int uiEventType, bool allowInBoot);
        public abstract bool RequestUIEventSFX(AudioTag audioTag, int uiEventType, IAudioObject audioObject, bool allowInBoot);

        public abstract IAudioService GetAudioService();
    }
}
