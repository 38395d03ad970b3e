/*
 * Draws whichever IScreen was last passed to SetActiveScreen on each IMGUI pass, and adds itself
 * to or removes itself from the IMGUI service when bound or unbound; a null screen draws nothing.
 */
using Carbon.Core;
using Carbon.Core.Services;

namespace Game.Common.DebugUI
{
    public class DebugScreenManager : IIMGUIObject, IUse<IIMGUIService>
    {
        private IScreen mActiveScreen;

        public void SetActiveScreen(IScreen screen)
        {
            mActiveScreen = screen;
        }

        void IIMGUIObject.OnGUI()
        {
            if (mActiveScreen != null)
            {
                mActiveScreen.DrawGUI();
            }
        }

        void IUse<IIMGUIService>.Bind(IIMGUIService service)
        {
            service.Register(this);
        }

        void IUse<IIMGUIService>.Unbind(IIMGUIService service)
        {
            service.Deregister(this);
        }
    }
}
