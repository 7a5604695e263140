/*
 * Plays the example game through typed commands and checks the text that the game and the engine
 * classes print. xUnit builds a new JobTests, and so a new Game, for each test, after the static
 * key list is emptied. Within one test, each Play call starts from the state the previous call
 * left: open menus, aim, pause, collected keys and elapsed time. Most assertions look for exact
 * lines such as "Name: ...", "Action1: ...", "Sound: ..." or "X moved: ...". The commands reach
 * the game only through Game.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each job of the game, played through the example's scene by typed commands.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new test-class instance for every test, so each test gets its own Game.
        /// </summary>
        private readonly Game _game;

        public JobTests()
        {
            // Collected keys are static and outlive a test, so they are cleared before the scene
            // is built.
            RuleTests.ClearKeys();
            // Whatever the game prints while it is built goes nowhere, so no later Play result
            // contains it.
            Console.SetOut(TextWriter.Null);
            _game = new Game();
        }

        /// <summary>
        /// What the commands print, and the stand-ins write, in order.
        /// </summary>
        private string Play(params string[] commands)
        {
            // Each call gets a new writer, so its result holds only this call's output. The writer
            // stays installed afterwards, so text printed between calls ends up in the last
            // result.
            var output = new StringWriter();
            Console.SetOut(output);
            foreach (var command in commands)
            {
                _game.Run(command);
            }
            return output.ToString();
        }

        private static int Count(string output, string text)
        {
            // The text is escaped, so dots and brackets match literally; the count is of
            // non-overlapping matches.
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void WalkAndTurnInTheOwnFrameUnlessPaused()
        {
            // The walk after "mouse 90" ends on the x axis at 2.00 with heading 90, so forward
            // follows the turned heading.
            Assert.Contains("Player moved: position (2.00, 0.00, 0.00) heading 90.0", Play("mouse 90", "w 1"));
            // Once "esc" has paused the game, neither walking nor turning prints a move.
            Assert.DoesNotContain("Player moved", Play("esc", "d 1", "mouse 30"));
        }

        [Fact]
        public void CrosshairShowsThePersonHidesOnAWallAndSelectsUnlessPaused()
        {
            var gibson = Play("mouse 20");
            // Aiming at 20 brings up Gibson's card, with its four fields in this order.
            Assert.Contains("Name: Gibson\nJob: Heir\nHealth: healthy\nStatus: Apart", gibson);
            Assert.DoesNotContain("Name:", Play("mouse 300"));

            // While paused, "space" opens no menu, even with someone under the crosshair.
            Assert.DoesNotContain("PersonName", Play("mouse 40", "esc", "space"));
            // After unpausing, a click selects like "space". The aim at 40 from the previous call
            // still holds and lands on Clarke.
            Assert.Contains("PersonName: Clarke", Play("esc", "click"));
        }

        [Fact]
        public void PersonMenuMovesTheHighlightRunsItAndCloses()
        {
            // With no aim set, the crosshair rests on Clarke. A new menu highlights its first
            // action, and walking is blocked while it is open.
            Assert.Contains("Action1: Look  (highlighted)\nAction2: Talk\nPersonName: Clarke", Play("space"));
            Assert.DoesNotContain("Player moved", Play("w 1"));
            // Two downs from Look still leave Talk highlighted, so the highlight stops at the last
            // action instead of wrapping.
            Assert.Contains("Action1: Look\nAction2: Talk  (highlighted)", Play("down", "down"));
            Assert.Contains("Talk1: 1. What is going on?", Play("click"));

            // "e" leaves the questions. The right click then closes the menu, and walking works
            // again.
            Play("e");
            var closed = Play("rclick", "w 1");
            Assert.DoesNotContain("PersonName", closed);
            Assert.Contains("Player moved", closed);
        }

        [Fact]
        public void WheelOnAPersonWithNoActionsKeepsTheIndexInRange()
        {
            // Aiming at 140 opens the Door's menu, which lists no actions.
            Assert.Contains("PersonName: Door", Play("mouse 140", "space"));

            // Moving the highlight in an empty list must not throw. Only the text after the echoed
            // "> e" is checked, to show that the menu is gone.
            var output = Play("down", "up", "e");
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("PersonName", output.Split("> e").Last());
        }

        [Fact]
        public void CancelAndOkInOneFrameOnAnAnswerOnlyCancel()
        {
            // Opening the menu, choosing Talk and taking the first question shows Clarke's answer.
            Assert.Contains("Text: My troops need to be inspected.", Play("space", "down", "space", "space"));

            // Adding E by hand makes the cancel land in the same frame as the "space" ok.
            Input.KeysReleased.Add(KeyCode.E);
            var output = Play("space");
            Assert.Contains("Sound: HitCancel", output);
            // The newline keeps "HitCancel" from counting as the ok sound "Hit".
            Assert.DoesNotContain("Sound: Hit\n", output);
            // Only the cancel takes effect: the action list returns and the question list is gone.
            Assert.Contains("Action1: Look  (highlighted)", output);
            Assert.DoesNotContain("Talk1", output);
        }

        [Fact]
        public void LookShowsTheTextAndCancelOrOkGoesBack()
        {
            var look = Play("space", "space");
            Assert.Contains("Text: I never seen someone so old", look);
            // After Look, the action list is no longer printed.
            Assert.DoesNotContain("Action1", look.Split("> space").Last());

            Assert.Contains("Action1: Look  (highlighted)", Play("e"));
            // The first click runs Look again and the second goes back, as "e" does.
            Assert.Contains("Action1: Look  (highlighted)", Play("click", "click"));
        }

        [Fact]
        public void TalkShowsNumberedQuestionsAnswersAndBranches()
        {
            var tree = Play("mouse 20", "space", "down", "space");
            // Gibson's tree lists two numbered questions, with the first highlighted.
            Assert.Contains("Talk1: 1. Who are you?  (highlighted)\nTalk2: 2. What are you doing in here?\nPersonName", tree);

            Assert.Contains("Text: I want to be apart.", Play("down", "space"));
            // Confirming the answer moves into its branch, which here holds one follow-up
            // question.
            Assert.Contains("Talk1: 1. What do you mean?  (highlighted)\nPersonName", Play("space"));
            Assert.Contains("Action1: Look  (highlighted)\nAction2: Talk\n", Play("e"));
        }

        [Fact]
        public void StoryKeysChainFromClarkeToTheGameOver()
        {
            // The chain only works in this order, since each later Play relies on the keys
            // collected before it. Clarke gives KEY1 exactly once, with one KeyGot sound.
            var clarke = Play("space", "down", "space", "down", "down", "space", "e", "e");
            Assert.Equal(1, Count(clarke, "Key 'KEY1' collected"));
            Assert.Equal(1, Count(clarke, "Sound: KeyGot"));
            Assert.Contains("Talk2: 2. What are you doing in here?\nPersonName", Play("mouse 20", "space", "down", "space"));

            var gibson = Play("down", "space", "space", "down", "space", "space", "space", "space", "e", "e");
            Assert.Contains("Talk2: 2. Commander Clark said I may be helpful", gibson);
            Assert.Contains("Text: I got it!", gibson);
            Assert.Contains("Key 'KEY2' collected", gibson);
            Assert.Contains("Key 'KEY3' collected", Play("mouse 20", "space", "space", "down", "down", "space", "e", "e"));
            Assert.Contains("Key 'KEY4' collected", Play("mouse -20", "space", "down", "space", "down", "down", "space", "space", "e", "e"));
            Assert.Contains("Key 'KEY5' collected", Play("mouse 80", "space", "down", "down", "space", "e", "e"));
            Assert.Contains("Key 'KEY6' collected", Play("mouse 20", "space", "down", "space", "down", "down", "space", "e", "e"));

            // The long wait lets the KEY6 events play out before the final talk, which ends in the
            // game-over level.
            Play("wait 10", "mouse 20", "space", "space", "space", "space", "space", "space");
            var end = Play(Enumerable.Repeat("space", 10).Concat(new[] { "wait 4" }).ToArray());
            Assert.Contains("Text: Rest in pieces.", end);
            Assert.Contains("Loaded level: gameover", end);
        }

        [Fact]
        public void DoorSlidesAwayOnKey6()
        {
            // The key is collected directly, skipping the conversations.
            Keys.Collect(Keys.KEY6);
            Assert.Contains("Door moved: position (-1.43, -6.13, 0.00)", Play("wait 4.9"));
            // Waits add up: at 4.9 seconds the door is at x -1.43, and 6 seconds later it has
            // reached -8.00.
            Assert.Contains("Door moved: position (-8.00, -6.13, 0.00)", Play("wait 6"));
        }

        [Fact]
        public void FinalBriefingCallsTheGuardsAndEndsTheGame()
        {
            Keys.Collect(Keys.KEY6);
            Play("wait 10", "mouse 140", "space", "space", "space", "space", "space", "space", "space", "space", "space", "space", "space");

            var guards = Play("space");
            Assert.Contains("Text: Guards!", guards);
            // The call for guards shows the Stubbers panel and plays the Clack sound.
            Assert.Contains("Panel: Stubbers", guards);
            Assert.Contains("Sound: Clack", guards);

            Assert.Contains("Game Over", Play("space", "space", "space", "space"));
            // After 1.2 seconds the panels have slid to ±550 and the red fade stands at alpha
            // 0.10, but the level is not loaded yet. A further 1.5 seconds loads it.
            var sliding = Play("wait 1.2");
            Assert.Contains("TopPanel moved: position (0.00, 550.00, 0.00)", sliding);
            Assert.Contains("BottomPanel moved: position (0.00, -550.00, 0.00)", sliding);
            Assert.Contains("Fade: RGBA(1.00, 0.00, 0.00, 0.10)", sliding);
            Assert.DoesNotContain("Loaded level", sliding);
            Assert.Contains("Loaded level: gameover", Play("wait 1.5"));
        }

        [Fact]
        public void EscapeTogglesThePausePanel()
        {
            Assert.Contains("Panel: PausePanel", Play("esc"));
            // A second "esc" hides the pause panel again.
            Assert.DoesNotContain("Panel: PausePanel", Play("esc"));
        }

        [Fact]
        public void SoundsFollowSelectionOkCancelAndSteps()
        {
            var output = Play("space", "space", "e", "e", "w 1.2");
            // The capture takes the sound's letters and drops one trailing digit, so numbered
            // variants all count as "Step". The sequence is: open and Look give two Hits, the two
            // "e" give two HitCancels, and walking 1.2 gives three Steps.
            Assert.Equal(new[] { "Hit", "Hit", "HitCancel", "HitCancel", "Step", "Step", "Step" },
                         Regex.Matches(output, "Sound: ([A-Za-z]+?)\\d?\n").Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void PoeRotatesAtRotationSpeed()
        {
            // After one second, Poe has turned to heading 347 about its own position.
            Assert.Contains("Poe moved: position (-3.42, -9.40, 0.00) heading 347.0", Play("wait 1"));
        }

        [Fact]
        public void WebIconAnswersHoverAndClick()
        {
            // The game-over level is loaded directly, without playing to it.
            Application.LoadLevel("gameover");
            // Pointing at the screen centre hovers the web icon and gives scale x -0.09. Pointing
            // away restores -0.10, and a click while hovering opens the address.
            Assert.Contains("WebIcon moved: position (0.00, 5.00, 0.00) heading 0.0 scale (-0.09, 0.01, 1.00)", Play("point 960 540"));
            Assert.Contains("scale (-0.10, 0.01, 1.00)", Play("point 0 0"));
            Assert.Contains("Open URL: https://example.com/", Play("point 960 540", "click"));
        }

        [Fact]
        public void ViewportFollowsItsAnchors()
        {
            Assert.Contains("UI camera rect (x:0.256, y:0.283, width:0.487, height:0.433) size 0.433", Play("w 1"));
        }

        [Fact]
        public void PersonLinePlacesAndStretchesItsLine()
        {
            // Deactivating the crosshair's PersonLine object stops the card from being shown.
            var line = Engine.Objects.Single(o => o.name == "Crosshair").GetComponent<PersonLine>();
            line.gameObject.SetActive(false);
            Assert.DoesNotContain("Name:", Play("wait 0"));

            // Activate(2, 5) places the line at x 20 and stretches it to scale x 30, and the card
            // comes back for Clarke.
            line.Activate(2, 5);
            var output = Play("wait 0");
            Assert.Contains("Crosshair moved: position (20.00, 0.00, 0.00)", output);
            Assert.Contains("scale (30.00, 1.00, 1.00)", output);
            Assert.Contains("Name: Clarke", output);
        }
    }
}
