/*
 * Declares the contract between the mission runtime and the UI for campaign presentation:
 * cinematic mode, letterboxing, black screens, NIS triggers, talking heads, objectives, timers,
 * progress bars, banners and save-game indicators. Most notices are pushed to the UI as events.
 * Objectives, banners and hints are pulled instead, by passing an owner entity and a collection
 * for the method to fill. The objectives-changed and banners-changed delegates carry no data, so a
 * listener must re-query with the get methods to learn the new contents.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Attributes;
    using Carbon.Core.Collections;
    using Carbon.Core.Entities;
    using Carbon.Presentation;
    using Game.Common.UI.DataHooks;

    /// <summary>
    /// The three screen-effect delegates share one shape: an on/off flag and a transition time.
    /// </summary>
    public delegate void UpdateUICinematicMode(bool shouldActivate, float transitionTime);
    public delegate void UpdateUILetterboxing(bool shouldActivate, float transitionTime);
    public delegate void UpdateUIBlackScreen(bool shouldActivate, float transitionTime);
    /// <summary>
    /// Kept separate from the visual cinematic toggle, so input blocking is signalled independently
    /// of cinematic mode.
    /// </summary>
    public delegate void UpdateUICinematicModeBlockInput(bool block);
    public delegate void TriggerNIS(TriggerNISEvent triggerNISEvent);
    public delegate void ObjectivesChanged();
    /// <summary>
    /// Timer text arrives already formatted as a string and is tied to an owner entity; isVisible
    /// lets the same event hide the timer.
    /// </summary>
    public delegate void UpdateMissionTimer(Entity<Pres> owner, string timerValue, bool isVisible);
    /// <summary>
    /// Carries a float progress value, together with a description, a visibility flag and an asset
    /// descriptor for the UI to show.
    /// </summary>
    public delegate void UpdateMissionProgress(Entity<Pres> owner, string description, float value, bool isVisible, Carbon.Attributes.StreamableAssetDescriptor asset);
    public delegate void UIBannersChanged();
    public delegate void ShowTalkingHead(Carbon.Attributes.StreamableAssetDescriptor asset, string subtitle);
    public delegate void ShowSaveGameHUD();
    /// <summary>
    /// Save status is keyed by mission ID, with the difficulty given as a string.
    /// </summary>
    public delegate void MissionSaveStatusChanged(Suid mission, string difficulty);
    public delegate void MissionSelected(Suid mission);
    public delegate void MissionsChanged();

    public interface IUIMissionDataSource : IUIDataSource
    {
        event UpdateUICinematicMode OnUpdateUICinematicMode;
        event UpdateUILetterboxing OnUpdateUILetterboxing;
        event UpdateUIBlackScreen OnUpdateUIBlackScreen;
        event UpdateUICinematicModeBlockInput OnUpdateUICinematicModeBlockInput;
        event TriggerNIS OnTriggerNISEvent;
        event ShowTalkingHead OnShowTalkingHeadEvent;
        event HideTalkingHead OnHideTalkingHeadEvent;
        event ObjectivesChanged OnObjectivesChanged;
        event UpdateMissionTimer OnUpdateMissionTimer;
        event UpdateMissionProgress OnUpdateMissionProgress;
        event UIBannersChanged OnUIBannersChanged;

        //debug
        event CampaignDebugData OnCampaignDebugDataEvent;

        //gameSave
        event ShowSaveGameHUD OnShowSaveGameHUDEvent;
        event HideSaveGameHUD OnHideSaveGameHUDEvent;
        
        // methods
        void GetObjectivesForCommander(Entity<Pres> commander, Collection<IMissionObjective> objectives);
        /// <summary>
        /// Answers on demand whether the given ability is highlighted for the owner; this state is
        /// queried rather than pushed by an event.
        /// </summary>
        bool CheckAbilityHighlighted(Entity<Pres> owner, Suid ability);
        /// <summary>
        /// Banners and hints are written into a scratchpad collection the caller passes in, so one
        /// collection can be reused across calls.
        /// </summary>
        void GetUIBanners(Entity<Pres> owner, Collection<IUIBanner> bannerScratchpad);
        void GetUIHints(Entity<Pres> owner, Collection<IUIBanner> hintScratchpad);
    }
}
