/*
 * Tests the game's rules without a scene: key-gated actions and questions, reward keys, the
 * person-action lookup, and event handlers that wait for an update. ClearKeys empties the private
 * static key list by reflection, and both test classes call it in their constructors. The assembly
 * attribute turns off parallel test runs, because keys, GameEvents subscribers and Console are
 * shared statics.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.Events;
using Assets.Scripts.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Keys live for the whole app, so each test starts from none.
        /// </summary>
        public static void ClearKeys()
        {
            // Reflection reaches the private field; GetField gives null if no such field exists.
            var keys = (List<string>)typeof(Keys).GetField("_collectedKeys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
        }

        public RuleTests()
        {
            ClearKeys();
        }

        [Fact]
        public void OptionsBehindAnAccessKeyShowOnlyOnceItIsHeld()
        {
            var action = new LookAtPersonAction("Card", "text") { AccessKey = Keys.KEY4 };
            var tree = new TalkTree(new TalkPair("Open", "answer"), new TalkPair("Locked", "answer", Keys.KEY4, null));

            // Without KEY4, the gated action is unavailable and the locked question is filtered
            // out. Once KEY4 is collected, both show, in their original order.
            Assert.False(action.IsAvailable());
            Assert.Equal(new[] { "Open" }, tree.GetAvailablePairs().ConvertAll(p => p.Question));

            Keys.Collect(Keys.KEY4);

            Assert.True(action.IsAvailable());
            Assert.Equal(new[] { "Open", "Locked" }, tree.GetAvailablePairs().ConvertAll(p => p.Question));
        }

        [Fact]
        public void RewardKeyIsCollectedOnceAfterTheActionsEffect()
        {
            var heldDuringEffect = new List<bool>();
            var published = new List<string>();
            // The first Activate sees KEY5 not yet held, so the reward comes after the effect. The
            // second sees it held, and KeyGot is still published only once.
            GameEvents.PersonExamined.Subscribe(args => heldDuringEffect.Add(Keys.Contains(Keys.KEY5)));
            GameEvents.KeyGot.Subscribe(args => published.Add(args.Value));
            var action = new LookAtPersonAction("Validate card", "text") { RewardKey = Keys.KEY5 };

            action.Activate();
            action.Activate();

            Assert.Equal(new[] { false, true }, heldDuringEffect);
            Assert.Equal(new[] { Keys.KEY5 }, published);
        }

        [Fact]
        public void StoreFindsPeopleByNameThenSoldiersByJob()
        {
            // Bradbury is found by name, with Talk second. Spike falls back to the soldier entry,
            // which has only Look.
            Assert.IsType<TalkWithPersonAction>(PersonActionsStore.Get(new Person { Name = "Bradbury", Job = "Soldier" })[1]);
            Assert.IsType<LookAtPersonAction>(Assert.Single(PersonActionsStore.Get(new Person { Name = "Spike", Job = "Soldier" })));
            // A name with no entry and no job throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => PersonActionsStore.Get(new Person { Name = "Nobody" }));
        }

        private class Listener : CommandMonoBehaviour
        {
            public int Calls;

            /// <summary>
            /// Awake is called by hand here, since no engine runs this listener.
            /// </summary>
            public void Awake()
            {
                Subscribe<GameEventArgs>(GameEvents.MenuOk, args => Calls++);
            }
        }

        [Fact]
        public void HandlerRunsInTheSubscribersNextUpdate()
        {
            var listener = new Listener();
            listener.Awake();

            // Publishing does not call the handler at once.
            GameEvents.MenuOk.Publish(GameEventArgs.Empty);
            Assert.Equal(0, listener.Calls);

            // The handler runs in the first Update, and the second Update does not run it again,
            // so the count is 1.
            listener.Update();
            listener.Update();
            Assert.Equal(1, listener.Calls);
        }
    }
}
