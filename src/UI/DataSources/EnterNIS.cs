/*
 * Delegate whose single bool argument, inNIS, reports the NIS state.
 */
namespace Game.Common.UI.DataSources
{
    public delegate void EnterNIS(bool inNIS);
}
