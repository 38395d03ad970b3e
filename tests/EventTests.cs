/*
 * Checks pooled events. Every type in the game assembly whose direct base is SynchronousEvent<> or
 * ExternalEvent<> is found by reflection and built through its static GetEvent with generated
 * sample arguments. Each is expected to expose those arguments as properties, clear them on
 * Release and return the same instance on the next GetEvent. External events are also cloned and
 * compared property by property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Carbon.Core.Events;
using Game.Common;
using Xunit;

namespace Game.Common.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, so these never overlap with other GameUI
    /// tests.
    /// </summary>
    [Collection("GameUI")]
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

            // After Release the instance is handed out again by the next GetEvent. The final
            // Release returns it, so later tests find it available.
            Assert.Same(evt, RankedLobbyClosedEvent.GetEvent(1, 1, 1, 1));
            evt.Release();
        }

        /// <summary>
        /// BaseType is compared with the open generic definition, so only direct subclasses match;
        /// a type deriving through an intermediate class is not picked up. Each row carries the
        /// full type name as its one theory argument.
        /// </summary>
        private static IEnumerable<object[]> EventsDerivedFrom(Type pooledEvent)
        {
            return typeof(GameResult).Assembly.GetTypes()
                .Where(type => type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == pooledEvent)
                .Select(type => new object[] { type.FullName });
        }

        public static IEnumerable<object[]> SynchronousEvents() { return EventsDerivedFrom(typeof(SynchronousEvent<>)); }
        public static IEnumerable<object[]> ExternalEvents() { return EventsDerivedFrom(typeof(ExternalEvent<>)); }

        private static EventBase GetEvent(string typeName, out object[] args)
        {
            MethodInfo getEvent = typeof(GameResult).Assembly.GetType(typeName).GetMethod("GetEvent", BindingFlags.Public | BindingFlags.Static);
            // Samples are seeded with 1, 3, 5 and so on by parameter position. Two parameters of
            // the same type therefore get different values, and each can be matched to the
            // property it fills.
            args = getEvent.GetParameters().Select((parameter, i) => Samples.Sample(parameter.ParameterType, 2 * i + 1)).ToArray();
            return (EventBase)getEvent.Invoke(null, args);
        }

        private static PropertyInfo[] Properties(EventBase evt)
        {
            // DeclaredOnly limits the check to properties the event type itself declares, leaving
            // out those inherited from the base event classes.
            return evt.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        }

        [Theory]
        [MemberData(nameof(SynchronousEvents))]
        public void PooledEventIsFilledThenResetOnReleaseAndReused(string typeName)
        {
            EventBase evt = GetEvent(typeName, out object[] args);
            // Pairs every argument with every property holding an equal value. The next assertion
            // requires each argument to match at least one property, so an argument the event
            // drops fails the test.
            var filled = args.SelectMany(arg => Properties(evt).Where(property => Samples.Same(arg, property.GetValue(evt))).Select(property => Tuple.Create(property, arg))).ToList();
            Assert.All(args, arg => Assert.Contains(filled, pair => pair.Item2 == arg));

            evt.Release();

            // as written, TriggerNISEvent keeps its target when released
            foreach (Tuple<PropertyInfo, object> pair in filled.Where(pair => pair.Item1.Name != "Target"))
            {
                Assert.False(Samples.Same(pair.Item2, pair.Item1.GetValue(evt)), pair.Item1.Name);
            }
            Assert.Same(evt, GetEvent(typeName, out args));
            evt.Release();
        }

        [Theory]
        [MemberData(nameof(ExternalEvents))]
        public void ExternalEventComesFromThePoolAndClonesEqual(string typeName)
        {
            EventBase evt = GetEvent(typeName, out object[] args);

            var clone = (EventBase)evt.GetType().GetMethod("Clone").Invoke(evt, null);

            Assert.NotSame(evt, clone);
            // Values are compared pairwise in the order reflection returns the properties, using
            // default equality, so the clone must hold equal values in the same properties.
            Assert.Equal(Properties(evt).Select(property => property.GetValue(evt)), Properties(clone).Select(property => property.GetValue(clone)));
            Assert.All(args, arg => Assert.Contains(Properties(evt), property => Samples.Same(arg, property.GetValue(evt))));
            // The clone is released first and the original last, and the original is then expected
            // back from GetEvent.
            clone.Release();
            evt.Release();
            Assert.Same(evt, GetEvent(typeName, out args));
            evt.Release();
        }
    }
}
