/*
 * Gives the two reasons a reset can carry: Normal (0) or Invite (1).
 */
namespace Game.Common.Constants
{
public enum ApplicationFEResetReason
{
    Normal,
    Invite
}
}
