/*
 * Base for the mission data source that feeds the in-mission HUD and cinematics. Derived classes
 * call the protected Notify methods to tell the UI about letterboxing, cinematic mode, black
 * screens, input blocking, NIS triggers, talking heads, objectives, banners, mission timers and
 * progress, the save-game HUD and campaign debug output. Each Notify call does nothing when no
 * handler is attached. The UI pulls objectives, banners and hints back through abstract getters
 * that fill collections the caller supplies for a given commander or owner entity.
 */
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Presentation;
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UIMissionDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIMissionDataSource
    {
        public event Game.Common.UI.DataSources.UpdateUILetterboxing OnUpdateUILetterboxing;
        public event Game.Common.UI.DataSources.UpdateUICinematicMode OnUpdateUICinematicMode;
        public event Game.Common.UI.DataSources.UpdateUIBlackScreen OnUpdateUIBlackScreen;
        public event Game.Common.UI.DataSources.UpdateUICinematicModeBlockInput OnUpdateUICinematicModeBlockInput;
        public event Game.Common.UI.DataSources.TriggerNIS OnTriggerNISEvent;
        public event Game.Common.UI.DataSources.ShowTalkingHead OnShowTalkingHeadEvent;
        public event Game.Common.UI.DataSources.HideTalkingHead OnHideTalkingHeadEvent;
        public event Game.Common.UI.DataSources.ObjectivesChanged OnObjectivesChanged;
        public event Game.Common.UI.DataSources.UpdateMissionTimer OnUpdateMissionTimer;
        public event Game.Common.UI.DataSources.UpdateMissionProgress OnUpdateMissionProgress;
        public event Game.Common.UI.DataSources.UIBannersChanged OnUIBannersChanged;
        public event Game.Common.UI.DataSources.CampaignDebugData OnCampaignDebugDataEvent;
        public event Game.Common.UI.DataSources.ShowSaveGameHUD OnShowSaveGameHUDEvent;
        public event Game.Common.UI.DataSources.HideSaveGameHUD OnHideSaveGameHUDEvent;

        /// <summary>
        /// The cinematic, letterbox and black-screen notices share one shape. isActivation says
        /// whether the effect turns on or off, and transitionTime is passed through unchanged so
        /// listeners can time the change.
        /// </summary>
        protected void NotifyUICinematicMode(bool isActivation, float transitionTime)
        {
            if (OnUpdateUICinematicMode != null)
            {
                OnUpdateUICinematicMode(isActivation, transitionTime);
            }
        }

        protected void NotifyUILetterboxing(bool isActivation, float transitionTime)
        {
            if (OnUpdateUILetterboxing != null)
            {
                OnUpdateUILetterboxing(isActivation, transitionTime);
            }
        }

        protected void NotifyUIBlackScreen(bool isActivation, float transitionTime)
        {
            if (OnUpdateUIBlackScreen != null)
            {
                OnUpdateUIBlackScreen(isActivation, transitionTime);
            }
        }

        protected void NotifyUpdateUICinematicModeBlockInput(bool block)
        {
            if (OnUpdateUICinematicModeBlockInput != null)
            {
                OnUpdateUICinematicModeBlockInput(block);
            }
        }

        /// <summary>
        /// The pooled event object itself is handed on. Its OnEventReleased resets NISAsset to
        /// kNoAsset, so a handler that keeps the object past its release would read no asset.
        /// </summary>
        protected void NotifyTriggerNISEvent(TriggerNISEvent triggerNISEvent)
        {
            if (OnTriggerNISEvent != null)
            {
                OnTriggerNISEvent(triggerNISEvent);
            }
        }

        protected void NotifyShowTalkingHeadEvent(StreamableAssetDescriptor asset, string subtitle)
        {
            if (OnShowTalkingHeadEvent != null)
            {
                OnShowTalkingHeadEvent(asset, subtitle);
            }
        }

        protected void NotifyHideTalkingHeadEvent()
        {
            if (OnHideTalkingHeadEvent != null)
            {
                OnHideTalkingHeadEvent();
            }
        }

        protected void NotifyObjectivesChanged()
        {
            if (OnObjectivesChanged != null)
            {
                OnObjectivesChanged();
            }
        }

        protected void NotifyUIBannersChanged()
        {
            if (OnUIBannersChanged != null)
            {
                OnUIBannersChanged();
            }
        }

        /// <summary>
        /// The timer value arrives as a ready string, and isVisible lets this same event hide the
        /// timer without a separate notice. owner ties the update to one presentation entity.
        /// </summary>
        protected void NotifyUpdateMissionTimer(Entity<Pres> owner, string timerValue, bool isVisible)
        {
            if (OnUpdateMissionTimer != null)
            {
                OnUpdateMissionTimer(owner, timerValue, isVisible);
            }
        }

        /// <summary>
        /// progress is forwarded as given with no range check here, so its scale is whatever the
        /// derived class sends.
        /// </summary>
        protected void NotifyUpdateMissionProgress(Entity<Pres> owner, string description, float progress, bool isVisible, StreamableAssetDescriptor asset)
        {
            if (OnUpdateMissionProgress != null)
            {
                OnUpdateMissionProgress(owner, description, progress, isVisible, asset);
            }
        }

        protected void NotifyShowMissionBanner(Entity<Pres> owner, string description, float progress, bool isVisible, StreamableAssetDescriptor asset)
        {
            if (OnUpdateMissionProgress != null)
            {
                OnUpdateMissionProgress(owner, description, progress, isVisible, asset);
            }
        }

        protected void NotifyShowSaveGameHUD()
        {
            OnShowSaveGameHUDEvent?.Invoke();
        }

        protected void NotifyHideSaveGameHUD()
        {
            OnHideSaveGameHUDEvent?.Invoke();
        }

        protected void NotifyCampaignDebugData(string output)
        {
            OnCampaignDebugDataEvent?.Invoke(output);
        }
		
        /// <summary>
        /// These getters write into collections the caller owns, which the parameter names call
        /// scratchpads, so the caller can reuse one collection across calls.
        /// </summary>
        public abstract void GetObjectivesForCommander(Entity<Pres> commander, Collection<IMissionObjective> objectives);
        public abstract bool CheckAbilityHighlighted(Entity<Pres> owner, Suid ability);
        public abstract void GetUIBanners(Entity<Pres> owner, Collection<IUIBanner> bannerScratchpad);
        public abstract void GetUIHints(Entity<Pres> owner, Collection<IUIBanner> hintScratchpad);
    }
}
