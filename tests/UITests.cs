/*
 * Checks UI data sources and hook value types through reflection, and a few UI services directly.
 * The data source theory finds every Test...DataSource type in this assembly and builds it with
 * Create. It calls the base class's notifications with Samples.Sample arguments and records,
 * through Listen, what events and delegate properties receive. Hook value theories fill every
 * field through MakeHookValue, then check Equals and CompareTo. The GameUI collection keeps these
 * tests from running in parallel with others in it, since GameUIBase.Instance is one shared static
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Carbon.Attributes;
using Carbon.Core.Services;
using Carbon.Plugins;
using Game.Common.DebugUI;
using Game.Common.Services;
using Game.Common.UI;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataSources;
using Game.UI.Data;
using Xunit;

namespace Game.Common.Tests
{
    [Collection("GameUI")]
    public class UITests
    {
        public static IEnumerable<object[]> DataSources()
        {
            // Only the type name is passed as theory data, and Create resolves it back to an
            // instance, so each data source becomes its own test case.
            return typeof(UITests).Assembly.GetTypes().Where(type => type.Name.StartsWith("Test") && type.Name.EndsWith("DataSource")).Select(type => new object[] { type.Name });
        }

        private static object Create(string typeName)
        {
            ConstructorInfo constructor = typeof(UITests).Assembly.GetType("Game.Common.Tests." + typeName).GetConstructors()[0];
            // Each parameter gets its declared default, so every parameter of the first public
            // constructor must be optional, as in TestGameUI's.
            return constructor.Invoke(constructor.GetParameters().Select(parameter => parameter.DefaultValue).ToArray());
        }

        /// <summary>The notifications of a data source's base whose event gets the notification's own arguments.</summary>
        private static IEnumerable<MethodInfo> Notifications(object dataSource)
        {
            // DeclaredOnly on the base type picks the methods the base class itself defines.
            // NotifySearchStateChanged and NotifyResult are left out: they raise a state pair and
            // a result pair rather than their own arguments, and have their own tests below.
            return dataSource.GetType().BaseType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(method => !method.IsAbstract && (method.Name.StartsWith("Notify") || method.Name == "SelectMission"))
                .Where(method => method.Name != "NotifySearchStateChanged" && method.Name != "NotifyResult");
        }

        private static object[] Arguments(MethodInfo method)
        {
            // The first parameter takes sample 1 and the second sample 2, so same-typed parameters
            // get values that differ by index and arguments raised in the wrong order fail the
            // comparison.
            return method.GetParameters().Select((parameter, i) => Samples.Sample(parameter.ParameterType, i + 1)).ToArray();
        }

        /// <summary>Records the arguments of every event and delegate property of a data source.</summary>
        private static List<object[]> Listen(object dataSource)
        {
            var raised = new List<object[]>();
            // Builds an expression-tree delegate of exactly the given type that boxes each
            // argument into an object[] and adds it to raised. AddEventHandler and SetValue need
            // that exact delegate type.
            Func<Type, Delegate> recorder = delegateType =>
            {
                ParameterExpression[] parameters = delegateType.GetMethod("Invoke").GetParameters().Select(parameter => Expression.Parameter(parameter.ParameterType)).ToArray();
                Expression record = Expression.Call(Expression.Constant(raised), typeof(List<object[]>).GetMethod("Add"),
                    Expression.NewArrayInit(typeof(object), parameters.Select(parameter => Expression.Convert(parameter, typeof(object)))));
                return Expression.Lambda(delegateType, record, parameters).Compile();
            };
            foreach (EventInfo evt in dataSource.GetType().GetEvents())
            {
                evt.AddEventHandler(dataSource, recorder(evt.EventHandlerType));
            }
            foreach (PropertyInfo property in dataSource.GetType().GetProperties().Where(property => typeof(Delegate).IsAssignableFrom(property.PropertyType)))
            {
                // Delegate properties are overwritten, not combined, so the recorder replaces any
                // callback already held there.
                property.SetValue(dataSource, recorder(property.PropertyType));
            }
            // Every recorder adds to this one list, so it keeps records in raise order across all
            // events and properties.
            return raised;
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Looked up on the base type with non-public binding, so protected base class methods
            // can be called on the Test subclass.
            target.GetType().BaseType.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Theory]
        [MemberData(nameof(DataSources))]
        public void DataSourceRaisesEachNotificationWithTheArgumentsGiven(string typeName)
        {
            // This first instance has no listeners, so this pass checks that every notification
            // can be raised with nothing subscribed; an exception would surface through Invoke and
            // fail the test.
            object unheard = Create(typeName);
            foreach (MethodInfo notification in Notifications(unheard))
            {
                notification.Invoke(unheard, Arguments(notification));
            }

            object dataSource = Create(typeName);
            List<object[]> raised = Listen(dataSource);
            foreach (MethodInfo notification in Notifications(dataSource))
            {
                // Cleared per notification, so raised[0] is the first record from this call;
                // further records from the same call are allowed.
                raised.Clear();
                object[] args = Arguments(notification);

                notification.Invoke(dataSource, args);

                Assert.True(raised.Count > 0, notification.Name);
                // The arrays are compared element by element, so the first raise must carry
                // exactly the passed values, in order.
                Assert.Equal(args, raised[0]);
            }
        }

        [Fact]
        public void GameplayDataSourcePostsItsResultAndQuestProgression()
        {
            var gameplay = new TestGameplayDataSource();
            List<object[]> raised = Listen(gameplay);

            // NotifyResult takes no arguments, and its single raise must carry the data source's
            // Result and QuestProgression.
            gameplay.NotifyResult();

            Assert.Equal(new object[] { gameplay.Result, gameplay.QuestProgression }, Assert.Single(raised));
        }

        [Fact]
        public void MatchSearchRaisesOnlyRealSearchStateChanges()
        {
            var search = new TestMatchSearchDataSource();
            var changes = new List<string>();
            search.OnSearchStateChanged += (previous, current) => changes.Add(previous + ">" + current);

            // Repeating the same state raises nothing, and neither does the second SetIdle;
            // starting from Idle, this gives only Idle>Searching then Searching>Idle.
            Call(search, "NotifySearchStateChanged", SearchState.Searching);
            Call(search, "NotifySearchStateChanged", SearchState.Searching);
            Assert.Equal(SearchState.Searching, search.SearchState);
            search.SetIdle();
            search.SetIdle();

            Assert.Equal(new[] { "Idle>Searching", "Searching>Idle" }, changes);
            Assert.Equal(SearchState.Idle, search.SearchState);
        }

        [Theory]
        [InlineData(typeof(GroupPlayerSlotData))]
        [InlineData(typeof(GroupPlayerData))]
        [InlineData(typeof(MatchPlayerSlotData))]
        [InlineData(typeof(MatchSurrenderPlayerData))]
        [InlineData(typeof(ProfileItemIdentifier))]
        [InlineData(typeof(RosterEntry))]
        [InlineData(typeof(UIRosterDeficiency))]
        [InlineData(typeof(InGamePlayerPerformanceStatData))]
        public void HookValueIsEqualExactlyWhenItsFieldsAre(Type type)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object original = MakeHookValue(type, field => Samples.Sample(field.FieldType, 1));
            MethodInfo equals = type.GetMethod("Equals", new[] { type });

            // A copy with the same field values must be equal through the typed Equals(T)
            // overload.
            Assert.True((bool)equals.Invoke(original, new[] { MakeHookValue(type, field => field.GetValue(original)) }));
            foreach (FieldInfo changed in fields)
            {
                // Changing one field to sample 2 while copying the rest must make the values
                // unequal, so Equals must compare every field, non-public ones included.
                object other = MakeHookValue(type, field => field == changed ? Samples.Sample(field.FieldType, 2) : field.GetValue(original));
                Assert.False((bool)equals.Invoke(original, new[] { other }), changed.Name);
            }
        }

        private static object MakeHookValue(Type type, Func<FieldInfo, object> valueOf)
        {
            // Needs a parameterless constructor or a struct. For a struct, value holds a box,
            // SetValue writes into that box, and the box is returned.
            object value = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                field.SetValue(value, valueOf(field));
            }
            return value;
        }

        [Theory]
        [InlineData(typeof(GroupPlayerSlotData))]
        [InlineData(typeof(GroupPlayerData))]
        [InlineData(typeof(MatchPlayerSlotData))]
        [InlineData(typeof(MatchSurrenderPlayerData))]
        [InlineData(typeof(InGamePlayerPerformanceStatData))]
        public void HookValuesSortInOneOrderAndDifferFromTheEmptyValue(Type type)
        {
            object empty = Activator.CreateInstance(type);
            List<object> values = Enumerable.Range(1, 20).Select(n => MakeHookValue(type, field => Samples.Sample(field.FieldType, n))).ToList();
            MethodInfo compareTo = type.GetMethod("CompareTo", new[] { type });
            MethodInfo equals = type.GetMethod("Equals", new[] { type });
            Func<object, object, int> compare = (lhs, rhs) => (int)compareTo.Invoke(lhs, new[] { rhs });

            foreach (object value in values)
            {
                // Each of the 20 values must be unequal to the default instance, checked from both
                // sides.
                Assert.False((bool)equals.Invoke(value, new[] { empty }));
                Assert.False((bool)equals.Invoke(empty, new[] { value }));
            }
            values.Add(empty);
            values.Sort((lhs, rhs) => compare(lhs, rhs));
            // After sorting, the 21 values form 210 pairs, and for each pair the earlier value
            // must compare at most equal to the later one from both sides, so CompareTo must order
            // consistently.
            for (int i = 0; i < values.Count; ++i)
            {
                for (int j = i + 1; j < values.Count; ++j)
                {
                    Assert.True(compare(values[i], values[j]) <= 0 && compare(values[j], values[i]) >= 0);
                }
            }
        }

        [Fact]
        public void GameUIIsTheInstanceWhileSetUpAndHandsOutTheEventsDeliveredToIt()
        {
            var gameUI = new TestGameUI();
            var handled = new List<string>();
            gameUI.RegisterHandler<MissionStartEvent>(evt => handled.Add("start " + evt.GameModeID));
            gameUI.RegisterHandler<MissionStartEvent>(evt => handled.Add("again " + evt.GameModeID));
            gameUI.RegisterHandler<MissionEndEvent>(evt => handled.Add("end"));

            gameUI.SetUp();
            try
            {
                Assert.Same(gameUI, GameUIBase.Instance);
                Assert.Equal("GameUIBase", ((IPresUpdate)gameUI).Name);
                MissionStartEvent start = MissionStartEvent.GetEvent("pvp", "guid", "Hard", Suid.Parse("mission"));
                // DeliverEvent only queues the event: no handler has run before Update.
                gameUI.DeliverEvent(start);
                gameUI.DeliverEvent(MissionEndEvent.GetEvent());
                Assert.Empty(handled);

                gameUI.Update();

                // Update runs queued events in delivery order, each through its handlers in
                // registration order.
                Assert.Equal(new[] { "start pvp", "again pvp", "end" }, handled);
                // The event is expected to read empty after dispatch, so a handler must read its
                // fields during the call.
                Assert.Equal(string.Empty, start.GameModeID);
            }
            finally
            {
                // TearDown runs even if an assertion fails, so the shared Instance is cleared for
                // the next test in the collection.
                gameUI.TearDown();
            }
            Assert.Null(GameUIBase.Instance);
        }

        private sealed class Screen : IScreen
        {
            public int Draws;

            public string Name { get { return "Screen"; } }

            public void DrawGUI()
            {
                ++Draws;
            }
        }

        [Fact]
        public void DebugScreenManagerDrawsTheActiveScreenWhileBound()
        {
            var gui = new IMGUIService();
            var manager = new DebugScreenManager();
            var screen = new Screen();
            ((IUse<IIMGUIService>)manager).Bind(gui);

            // With no active screen this call draws nothing; only the call after SetActiveScreen
            // counts.
            gui.OnGUI();
            manager.SetActiveScreen(screen);
            gui.OnGUI();
            Assert.Equal(1, screen.Draws);

            ((IUse<IIMGUIService>)manager).Unbind(gui);
            // After Unbind, the service's OnGUI no longer reaches the manager, so the count stays
            // at 1.
            gui.OnGUI();
            Assert.Equal(1, screen.Draws);
        }

        [Fact]
        public void NullTelemetryServiceAcceptsEverythingAndServicesCastAsAskedOrNull()
        {
            IServiceInterface service = new NullTelemetryService();
            // CastAs returns the same object when it implements the asked interface and null
            // otherwise, as the next two asserts show.
            ITelemetryService telemetry = service.CastAs<ITelemetryService>();

            Assert.Same(service, telemetry);
            Assert.Null(service.CastAs<ILobbyService>());
            Assert.Equal(ServiceAvailability.Available, service.Availability);
            Assert.True(telemetry.Init() && telemetry.Start("Orca", "1") && telemetry.TrySetStat("k", "v") && telemetry.TrySubmitEvent("e", "{}") && telemetry.IsConnected);
            Assert.Equal("Orca", telemetry.OrcaGameId);
            // The given platform ID is ignored: both GetPlatformID and PlatformName stay "Null".
            telemetry.SetPlatformID("steam");
            Assert.Equal("Null", telemetry.GetPlatformID());
            Assert.Equal("Null", telemetry.PlatformName);
        }
    }
}
