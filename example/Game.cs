// Plays the engine's part for the game's scripts: builds the levels in code, turns typed commands
// into input for the engine's frames, and prints what the player would see. The stand-ins write the
// sounds, log lines, levels loaded and URLs opened as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using UnityEngine;

namespace Example
{
    public class Game
    {
        /// <summary>
        /// Every engine frame advances Time.time by this much, so one second of a command is 20
        /// frames.
        /// </summary>
        public const float FrameTime = 0.05f;
        /// <summary>
        /// Three idle frames reach Frames as 0.15 s, which rounds back to 3 frames.
        /// </summary>
        private const int IdleFrames = 3;

        /// <summary>
        /// Keyed by Transform, so the objects of a newly loaded level start with no entry and are
        /// only recorded the first time Changes sees them.
        /// </summary>
        private readonly Dictionary<Transform, string> _seen = new Dictionary<Transform, string>();
        /// <summary>
        /// Each level builder clears and refills this list; Print writes "Panel: name" for a listed
        /// object only while it is active in the hierarchy.
        /// </summary>
        private readonly List<GameObject> _panels = new List<GameObject>();
        /// <summary>
        /// Null until Changes first sees an object with a UIViewport; the rect is compared as a
        /// formatted string.
        /// </summary>
        private string _viewport;

        public static void Main()
        {
            var game = new Game();
            string line;
            // ReadLine gives null at the end of input, which ends the loop and the program.
            while ((line = Console.ReadLine()) != null)
            {
                game.Run(line);
            }
        }

        public Game()
        {
            // The builders must be in Application.Levels before LoadLevel, which looks the level
            // up by name and runs its builder with Awake held back until the whole level exists.
            Application.Levels["main"] = BuildMain;
            Application.Levels["gameover"] = BuildGameOver;
            Application.LoadLevel("main");
            // These frames let Start and the first Updates run before the first screen is printed.
            Frames(IdleFrames * FrameTime);
            Print();
        }

        /// <summary>
        /// Runs one typed command as frames, then a few idle frames so that queued handlers have run,
        /// and prints the screen.
        /// </summary>
        public void Run(string command)
        {
            Console.WriteLine("> " + command);
            // Runs of spaces give no empty words, so "w   2" is read as ["w", "2"].
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var numbers = new List<float>();
            foreach (var word in words.Skip(1))
            {
                float number;
                // Any word after the first that is not a number empties words, so the switch falls
                // to default: "w fast" is an unknown command.
                if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) words = new string[0];
                numbers.Add(number);
            }
            // With exactly one number it is the length in seconds, otherwise one second: "w 2"
            // walks 40 frames, "w" walks 20.
            var seconds = numbers.Count == 1 ? numbers[0] : 1f;
            var keys = new Dictionary<string, KeyCode> { { "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D },
                                                         { "space", KeyCode.Space }, { "e", KeyCode.E }, { "esc", KeyCode.Escape } };

            // An empty line has no first word, gives null and is reported as unknown.
            switch (words.FirstOrDefault())
            {
                case "w": case "a": case "s": case "d":
                    if (numbers.Count > 1) goto default;
                    // The key stays held for every frame of the walk, since Frames clears only
                    // releases and axes, and is let go just after.
                    Input.KeysHeld.Add(keys[words[0]]);
                    Frames(seconds);
                    Input.KeysHeld.Clear();
                    break;
                case "mouse":
                    // The mouse delta needs exactly one number and lasts one frame; "mouse" alone
                    // or "mouse 1 2" is unknown.
                    if (numbers.Count != 1) goto default;
                    Input.Axes["Mouse X"] = numbers[0];
                    Frames(FrameTime);
                    break;
                case "up": case "down":
                    // Numbers after up or down are not checked, so "up 5" is still one notch of
                    // 0.1.
                    Input.Axes["Mouse ScrollWheel"] = words[0] == "up" ? 0.1f : -0.1f;
                    Frames(FrameTime);
                    break;
                case "space": case "e": case "esc":
                    Input.KeysReleased.Add(keys[words[0]]);
                    Frames(FrameTime);
                    break;
                case "click": case "rclick":
                    Input.ButtonsReleased.Add(words[0] == "click" ? Consts.LeftMouseButton : Consts.RightMouseButton);
                    Frames(FrameTime);
                    break;
                case "point":
                    if (numbers.Count != 2) goto default;
                    // Moving the pointer runs no frame of its own; the position stays set, and the
                    // idle frames below send the mouse messages for it.
                    Input.mousePosition = new Vector3(numbers[0], numbers[1]);
                    break;
                case "wait":
                    // "wait" alone waits one second; "wait 0.5" runs 10 frames.
                    if (numbers.Count > 1) goto default;
                    Frames(seconds);
                    break;
                default:
                    // Returning here skips the idle frames and the print, so an unknown command
                    // runs no frame.
                    Console.WriteLine("Unknown command: " + command);
                    return;
            }
            // Handlers queued during the command's last frame get these frames to run before the
            // screen is printed.
            Frames(IdleFrames * FrameTime);
            Print();
        }

        /// <summary>
        /// A release, a wheel notch or a mouse move lasts one frame.
        /// </summary>
        private static void Frames(float seconds)
        {
            // The count is seconds over FrameTime, rounded: 0.05 s gives 1 frame, 2 s gives 40,
            // and 0.02 s rounds to 0, so no frame runs.
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Engine.Frame(FrameTime);
                // Clearing after every frame makes a release, a click, a wheel notch or a mouse
                // move last exactly one frame; held keys are left for Run to clear.
                Input.KeysReleased.Clear();
                Input.ButtonsReleased.Clear();
                Input.Axes.Clear();
            }
        }

        private void Print()
        {
            // Movements are printed first, then each active object in creation order with its
            // label, panel name or fade.
            foreach (var line in Changes())
            {
                Console.WriteLine(line);
            }
            foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                var label = o.GetComponent<UILabel>();
                // A label counts as highlighted only when its colour equals pure green exactly,
                // alpha 1 included.
                if (label != null) Console.WriteLine("{0}: {1}{2}", o.name, label.text, label.color.Equals(Color.green) ? "  (highlighted)" : "");
                if (_panels.Contains(o)) Console.WriteLine("Panel: " + o.name);
                var fade = o.GetComponent<iTween.CameraFade>();
                // A fully transparent fade prints nothing.
                if (fade != null && fade.color.a > 0) Console.WriteLine("Fade: " + fade.color);
            }
        }

        /// <summary>
        /// Each object that moved, turned or changed scale since the last call, and the UI camera's
        /// rect when it changed.
        /// </summary>
        private IEnumerable<string> Changes()
        {
            var changes = new List<string>();
            foreach (var o in Engine.Objects)
            {
                var t = o.transform;
                // The object's own +Y is turned into a heading clockwise from +Y in [0, 360):
                // facing (1, 0, 0) gives atan2(1, 0) = 90, and facing (-1, 0, 0) gives -90 + 360 =
                // 270.
                var facing = t.rotation * Vector3.up;
                var heading = (Math.Atan2(facing.x, facing.y) * 180 / Math.PI + 360) % 360;
                var state = string.Format(CultureInfo.InvariantCulture, "position {0} heading {1:F1} scale {2}", t.position, heading, t.localScale);
                string last;
                // The first sight of a transform is only recorded; after that, any difference in
                // position, heading to 0.1 degree or scale is reported.
                if (_seen.TryGetValue(t, out last) && last != state) changes.Add(o.name + " moved: " + state);
                _seen[t] = state;

                var viewport = o.GetComponent<UIViewport>();
                // An object with a UIViewport is expected to carry a Camera too, whose rect and
                // size are compared with the last ones printed.
                if (viewport == null) continue;
                var camera = o.GetComponent<Camera>();
                var rect = string.Format("UI camera rect {0} size {1:F3}", camera.rect, camera.orthographicSize);
                if (rect != _viewport) changes.Add(rect);
                _viewport = rect;
            }
            // A list is filled before returning, not yielded, so a call whose result is thrown
            // away still records the states, as the level builders rely on.
            return changes;
        }

        private static GameObject Create(string name, Vector3 position, Transform parent = null, bool active = true)
        {
            var o = new GameObject(name);
            // The parent is set before the position, so the position given is taken as a world
            // position and stored relative to the parent.
            o.transform.parent = parent;
            o.transform.position = position;
            // An object made inactive here keeps any behaviours added to it later asleep until it
            // is activated.
            o.SetActive(active);
            return o;
        }

        private static T Create<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
        {
            // The object is placed at the world origin even under a parent, since Create sets the
            // world position.
            return Create(name, Vector3.zero, parent, active).AddComponent<T>();
        }

        /// <summary>
        /// Headings are in degrees clockwise from the player's start, which faces +Y.
        /// </summary>
        private static Vector3 At(float heading, float distance)
        {
            // Sine gives x and cosine gives y, so heading 0 is +Y and 90 is +X: At(90, 10) is
            // about (10, 0, 0) and At(180, 10) about (0, -10, 0).
            var angle = heading * Math.PI / 180;
            return new Vector3((float)(distance * Math.Sin(angle)), (float)(distance * Math.Cos(angle)), 0);
        }

        private static AudioClip Clip(string name)
        {
            // A clip here carries only its name, which the speakers write when it plays.
            return new AudioClip { name = name };
        }

        private void BuildMain()
        {
            // Cleared so that panels of a previous level are not listed.
            _panels.Clear();
            Create<GameInput>("GameInput");

            var player = Create<Player>("Player");
            player.gameObject.AddComponent<Rigidbody>();
            player.WalkSpeed = 2;
            player.LookSpeed = 1;
            // The camera looks along the player's +Y, the way W walks.
            var eye = Create<Camera>("Camera", player.transform);
            // Turning -90 degrees about X carries the camera's forward, +Z, onto +Y and its up
            // onto -Z; the player is not yet rotated, so this world rotation is also the one kept
            // relative to the player.
            eye.transform.rotation = Quaternion.Euler(-90, 0, 0);

            // Everyone stands on a ring of radius 10, 20 degrees apart from 0 to 300; the Door, at
            // 8 on Lord Pratchett's heading of 140 with him at 12, is the nearer sphere that a ray
            // along that heading enters.
            var people = new[]
            {
                new { Name = "Clarke", Job = "Commander", Status = "Inspecting his troops", Heading = 0f, Distance = 10f },
                new { Name = "Gibson", Job = "Heir", Status = "Apart", Heading = 20f, Distance = 10f },
                new { Name = "Huxley", Job = "Builder", Status = "Thinking about the wall", Heading = 40f, Distance = 10f },
                new { Name = "Jay", Job = "Builder", Status = "Looking at the pieces", Heading = 60f, Distance = 10f },
                new { Name = "Bob", Job = "Builder", Status = "Looking at the pieces", Heading = 80f, Distance = 10f },
                new { Name = "Computer", Job = "Terminal", Status = "Online", Heading = 100f, Distance = 10f },
                new { Name = "Bradbury", Job = "Fireman", Status = "Guarding the door", Heading = 120f, Distance = 10f },
                new { Name = "Door", Job = "Door", Status = "Closed", Heading = 140f, Distance = 8f },
                new { Name = "Lord Pratchett", Job = "Lord", Status = "Behind the door", Heading = 140f, Distance = 12f },
                new { Name = "Crichton", Job = "Manager", Status = "Guarding the door", Heading = 160f, Distance = 10f },
                new { Name = "Murray", Job = "Bodyguard", Status = "On duty", Heading = 180f, Distance = 10f },
                new { Name = "Poe", Job = "Noble", Status = "Rotating", Heading = 200f, Distance = 10f },
                new { Name = "Edwin", Job = "Uncle", Status = "Nervous", Heading = 220f, Distance = 10f },
                new { Name = "Moore", Job = "Engineer", Status = "Busy", Heading = 240f, Distance = 10f },
                new { Name = "Hypatia", Job = "Lady", Status = "In her room", Heading = 260f, Distance = 10f },
                new { Name = "Curie", Job = "Lady", Status = "Calm", Heading = 280f, Distance = 10f },
                new { Name = "Spike", Job = "Soldier", Status = "Standing", Heading = 300f, Distance = 10f }
            };
            foreach (var p in people)
            {
                var o = Create(p.Name, At(p.Heading, p.Distance));
                // These radius 1 spheres are all that Physics.Raycast can hit.
                o.AddComponent<SphereCollider>().radius = 1;
                var person = o.AddComponent<Person>();
                person.Name = p.Name;
                person.Job = p.Job;
                person.Status = p.Status;
                if (p.Name == "Door") o.AddComponent<Door>();
                if (p.Name == "Poe") o.AddComponent<RotationBehaviour>();
            }
            // The wall takes the next heading after Spike's 300, at the same distance.
            var wall = Create("Wall", At(320, 10));
            wall.AddComponent<SphereCollider>().radius = 1;
            wall.AddComponent<WallsInfo>();

            // The crosshair and its four labels are made inactive, so their behaviours stay
            // unwoken until activated.
            var line = Create<PersonLine>("Crosshair", null, false);
            line.UIScale = 10;
            line.LineTexture = Create<UITexture>("Line", line.transform);
            line.NameLabel = Create<UILabel>("Name", line.transform, false);
            line.JobLabel = Create<UILabel>("Job", line.transform, false);
            line.HealthLabel = Create<UILabel>("Health", line.transform, false);
            line.StatusLabel = Create<UILabel>("Status", line.transform, false);
            line.Activate(-1, 1);

            // The menu is created before its entries, so a handler that an entry's click queues runs
            // in the menu's next Update.
            var menu = Create<MenuManager>("Menu");
            // Enumerable.Range(1, 3) names the entries Action1 to Action3 and Talk1 to Talk3, each
            // created inactive.
            menu.MenuActions = Enumerable.Range(1, 3).Select(i => Create<MenuAction>("Action" + i, null, false)).ToArray();
            menu.TalkMenuActions = Enumerable.Range(1, 3).Select(i => Create<TalkMenuAction>("Talk" + i, null, false)).ToArray();
            foreach (var entry in menu.MenuActions.Cast<Component>().Concat(menu.TalkMenuActions))
            {
                // A UILabel on each entry is what Print shows for it once the entry is active.
                entry.gameObject.AddComponent<UILabel>();
            }
            menu.TextLabel = Create<UILabel>("Text", null, false);
            menu.PersonNameLabel = Create<UILabel>("PersonName", null, false);
            menu.PausePanel = Create("PausePanel", Vector3.zero, null, false).transform;

            var speakers = Create<AudioSource>("Sounds");
            var sounds = speakers.gameObject.AddComponent<SoundsManager>();
            sounds.KeyGot = Clip("KeyGot");
            sounds.Hit = Clip("Hit");
            sounds.HitCancel = Clip("HitCancel");
            sounds.Clack = Clip("Clack");
            sounds.Steps = new[] { Clip("Step1"), Clip("Step2") };
            sounds.StepsDelay = 0.5f;

            var gameOver = Create<GameOverScript>("GameOver");
            gameOver.TopPanel = Create("TopPanel", new Vector3(0, 700, 0)).transform;
            gameOver.TopPanelFinalPosition = new Vector3(0, 400, 0);
            gameOver.BottomPanel = Create("BottomPanel", new Vector3(0, -700, 0)).transform;
            gameOver.BottomPanelFinalPosition = new Vector3(0, -400, 0);
            gameOver.Duration = 3;
            gameOver.Stubbers = Create("Stubbers", Vector3.zero, null, false).transform;
            // PausePanel and Stubbers carry nothing that Print would show, so they are listed as
            // panels to be named while active.
            _panels.Add(menu.PausePanel.gameObject);
            _panels.Add(gameOver.Stubbers.gameObject);

            // The anchors stand in front of the player's start; the camera looks along +Y with its
            // up towards -Z.
            var viewport = Create<Camera>("UICamera").gameObject.AddComponent<UIViewport>();
            // TopLeft and BottomRight lie 10 units ahead along +Y, 8 apart in x and 4 in z; with
            // the view's up towards -Z, the anchor at z -2 is the upper one.
            viewport.topLeft = Create("TopLeft", new Vector3(-4, 10, -2)).transform;
            viewport.bottomRight = Create("BottomRight", new Vector3(4, 10, 2)).transform;
            // Recording every state now, before Awake and Start run, lets the first print report
            // whatever they move and any change they make to the UI camera's rect.
            Changes();
        }

        private void BuildGameOver()
        {
            _panels.Clear();
            // The game-over camera gets the same turn, so it looks along +Y at the icon 5 units
            // ahead.
            Create<Camera>("Camera").transform.rotation = Quaternion.Euler(-90, 0, 0);
            var icon = Create("WebIcon", new Vector3(0, 5, 0));
            icon.transform.localScale = new Vector3(-0.1f, 0.01f, 1f);
            icon.AddComponent<SphereCollider>().radius = 1;
            icon.AddComponent<WebIcon>().Url = "https://example.com/";
            // The same baseline as at the end of BuildMain.
            Changes();
        }
    }
}
