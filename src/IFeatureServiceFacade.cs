/*
 * Exposes nine feature services through one interface: rewards, player, player statistics, lobby,
 * gathering, chat, simulation prep, campaign and UGC management.
 */
using Carbon.Core;
using Game.Common.Services;

namespace Game.Common
{
	public interface IFeatureServiceFacade
	{
		IRewardsService RewardsService { get; }
        IPlayerService PlayerService { get; }
        IPlayerStatisticsService PlayerStatisticsService { get; }
        ILobbyService LobbyService { get; }
        INamedGatheringService GatheringService { get; }
        IChatMessagingService ChatService { get; }
        ISimulationPrepService SimulationPrepService { get; }
        ICampaignService CampaignService { get; }
        IUGCManagementService UGCService { get; }
    }
}
