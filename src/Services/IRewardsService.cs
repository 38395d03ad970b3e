/*
 * Declares a rewards service contract that adds no members to the passive service contract it
 * extends.
 */
namespace Game.Common.Services
{
	public interface IRewardsService : IPassiveService
	{
	}
}
