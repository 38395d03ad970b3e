using Game.Common;
using Xunit;

namespace Game.Common.Tests
{
    public class EventTests
    {
        [Fact]
        public void ReleasedPooledEventComesBackResetFromThePool()
        {
            RankedLobbyClosedEvent evt = RankedLobbyClosedEvent.GetEvent(4, 3, 2, 5);
            Assert.Equal(4, evt.NumInvitationsFilled);
            Assert.Equal(3, evt.NumPlayersMaxInLobbyOnClose);
            Assert.Equal(2, evt.NumPlayersMaxInLobbyAtOnce);
            Assert.Equal(5, evt.NumPlayersMaxInLobbyEver);

            evt.Release();
            Assert.Equal(0, evt.NumInvitationsFilled);
            Assert.Equal(0, evt.NumPlayersMaxInLobbyEver);

            Assert.Same(evt, RankedLobbyClosedEvent.GetEvent(1, 1, 1, 1));
        }
    }
}
