/*
 * Plays small story graphs through StoryPlayer and StoryController, checking what the line label
 * shows frame by frame and the order in which begin and end events fire. Further tests check how
 * nodes link, unlink and list options in a NodeGraph. The constructor loads the English keys for
 * every line used, so node names and option texts resolve to translated strings. Graphs are
 * chained in code with AddNext, and components get their fields through Make's name/value pairs
 * before Awake.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using VeldeFen.Library.Localization;
using VeldeFen.Library.Story;
using VeldeFen.Library.Story.Data;
using VeldeFen.Library.Story.UI;
using VeldeFen.Library.Tools.NodeGraph;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class StoryTests : SceneTest
    {
        /// <summary>
        /// Collects event names in firing order for the sequence assertions.
        /// </summary>
        private readonly List<string> log = new List<string>();

        public StoryTests()
        {
            LocalizationManager.Instance.InitializeLocalization(Settings(Translation(SystemLanguage.English,
                "hello = Hello\nchoice.a = Go left\nchoice.a.short = Left\nchoice.b = Go right\nend = The end")));
        }

        /// <summary>
        /// When shortKey is null, hasShortVersion is false and the short key stays null.
        /// </summary>
        private static StoryLine Line(string key, float duration = 1f, string shortKey = null)
        {
            var line = ScriptableObject.CreateInstance<StoryLine>();
            Host.SetField(line, "lineKey", key);
            Host.SetField(line, "duration", duration);
            Host.SetField(line, "hasShortVersion", shortKey != null);
            Host.SetField(line, "lineKeyShort", shortKey);
            return line;
        }

        /// <summary>
        /// Logs entries such as "begin Hello", using the node's NodeName, which for a StoryLine is
        /// its translated text.
        /// </summary>
        private StoryEvent Logged(string when, StoryPoint point)
        {
            var storyEvent = new StoryEvent();
            Host.SetField(storyEvent, "storyPoint", point);
            Host.SetField(storyEvent, "onEvent", Event(() => log.Add(when + " " + point.NodeName)));
            return storyEvent;
        }

        [Fact]
        public void PlaysAStoryThroughLinesOptionsWaitsAndRandomNodes()
        {
            // Graph: hello → option → (left | right), then left → wait → random → end. The right
            // branch has no next node.
            StoryLine hello = Line("hello"), left = Line("choice.a", 1f, "choice.a.short"), right = Line("choice.b"), end = Line("end");
            var option = ScriptableObject.CreateInstance<StoryOption>();
            var wait = ScriptableObject.CreateInstance<StoryWait>();
            wait.name = "Wait";
            var random = ScriptableObject.CreateInstance<StoryRandom>();
            hello.AddNext(option);
            option.AddNext(left);
            option.AddNext(right);
            left.AddNext(wait);
            wait.AddNext(random);
            random.AddNext(end);
            var story = ScriptableObject.CreateInstance<Story.Data.Story>();
            story.GetNodes().AddRange(new StoryPoint[] { hello, option, left, right, wait, random, end });

            TextMeshProUGUI label = Label(null);
            // The label starts inactive, so any text seen later was switched on by the line UI.
            label.gameObject.SetActive(false);
            var options = Make<StoryOptionUI>();
            // Each option label sits under its own Transform, and that parent's active state is
            // what marks a button as shown.
            var buttons = new List<TextMeshProUGUI> { Label(Make<Transform>().transform), Label(Make<Transform>().transform), Label(Make<Transform>().transform) };
            Host.SetField(options, "optionLabels", buttons);
            Make<StoryController>(null, "storyLineUI", Make<StoryLineUI>(null, "lineLabel", label), "storyOptionUI", options);
            // Events are registered only for nodes on the path taken, so right and random never
            // log.
            var points = new StoryPoint[] { hello, option, left, wait, end };
            var player = Make<StoryPlayer>(null, "story", story,
                "onStoryStarted", Event(() => log.Add("started")), "onStoryFinished", Event(() => log.Add("finished")),
                "onStoryPointBeginEvents", new List<StoryEvent>(System.Array.ConvertAll(points, p => Logged("begin", p))),
                "onStoryPointEndEvents", new List<StoryEvent>(System.Array.ConvertAll(points, p => Logged("end", p))));

            // Entering the trigger starts the story, but the label stays hidden until a frame has
            // run.
            player.gameObject.SendMessage("OnTriggerEnter", Make<Collider>());
            Assert.False(label.gameObject.activeSelf);
            var shown = new List<string>();
            string last = null;
            // Thirty frames of 0.5 s cover 15 s. Only changes of the label are recorded, each
            // stamped with Time.time.
            for (int frame = 0; frame < 30; frame++)
            {
                Host.Frame(0.5f);
                string now = label.gameObject.activeSelf ? label.text : null;
                if (now != last) shown.Add($"{Time.time}: {now}");
                last = now;
                // At 2 s the option node is waiting: two of the three buttons are active, and the
                // first uses the short text. Calling PlayStory mid-story fires onStoryStarted
                // again without restarting, and choosing option 0 hides the buttons.
                if (Time.time == 2f)
                {
                    Assert.Equal(new[] { true, true, false }, buttons.ConvertAll(b => b.transform.parent.gameObject.activeSelf));
                    Assert.Equal(new[] { "Left", "Go right" }, new[] { buttons[0].text, buttons[1].text });
                    player.PlayStory();
                    options.OnSelected(0);
                    Assert.False(buttons[0].transform.parent.gameObject.activeSelf);
                }
            }

            // Hello shows from 0.5 to 1.5, its 1 s duration. After the choice at 2 s, Go left
            // appears at 2.5. The End appears at 6.5. Between lines the label stays active with
            // empty text.
            Assert.Equal(new[] { "0.5: Hello", "1.5: ", "2.5: Go left", "3.5: ", "6.5: The end", "7.5: " }, shown);
            // The second "started" comes from the PlayStory call at 2 s. No "begin Hello" follows
            // it, confirming the story did not restart.
            Assert.Equal(new[] { "started", "begin Hello", "end Hello", "begin Option", "started", "end Option",
                "begin Go left", "end Go left", "begin Wait", "end Wait", "begin The end", "end The end", "finished" }, log);
        }

        [Fact]
        public void RandomNodeWithNoNextNodeEndsTheStory()
        {
            // A story whose only node is a StoryRandom with no next node finishes at once, on each
            // PlayStory call.
            var story = ScriptableObject.CreateInstance<Story.Data.Story>();
            story.GetNodes().Add(ScriptableObject.CreateInstance<StoryRandom>());
            Make<StoryController>();
            var player = Make<StoryPlayer>(null, "story", story, "onStoryFinished", Event(() => log.Add("finished")));

            player.PlayStory();
            player.PlayStory();

            Assert.Equal(new[] { "finished", "finished" }, log);
        }

        [Fact]
        public void EditsAGraphByTheLinkRules()
        {
            // Add creates a node at the given position and returns it.
            var graph = ScriptableObject.CreateInstance<NodeGraph<StoryLine>>();
            StoryLine first = graph.Add(new Vector2(1, 2)), second = graph.Add(Vector2.zero), third = graph.Add(Vector2.zero);
            Host.SetField(third, "lineKey", "hello");
            first.AddNext(second);
            first.AddNext(third);
            // Removing second also drops the first → second link, leaving third at index 0 of
            // first's next nodes.
            graph.RemoveNode(second);

            Assert.Equal(new Vector2(1, 2), first.position);
            Assert.Equal(new[] { first, third }, graph.GetNodes());
            Assert.Same(third, first.GetNextNode());
            // Indexes outside the next-node list, 1 here or -1, return null rather than throwing.
            Assert.Null(first.GetNextNode(1));
            Assert.Null(first.GetNextNode(-1));
            // NodeName resolves lineKey through localization: "hello" gives "Hello".
            Assert.Equal("Hello", third.NodeName);

            var option = ScriptableObject.CreateInstance<StoryOption>();
            // Adding third twice leaves a single entry, and a line with a short version
            // contributes its short text, "Left".
            option.AddNext(third);
            option.AddNext(third);
            option.AddNext(Line("choice.a", 1f, "choice.a.short"));
            Assert.Equal(new[] { "Hello", "Left" }, option.GetOptions());

            var story = ScriptableObject.CreateInstance<Story.Data.Story>();
            story.GetNodes().Add(option);
            Assert.Same(option, story.GetStartPoint());
            // Scale is limited in the copy: 5 comes back as 1, while 0.5 is kept.
            story.scale = 5f;
            Assert.Equal(1f, Object.Instantiate(story).scale);
            story.scale = 0.5f;
            Assert.Equal(0.5f, Object.Instantiate(story).scale);
        }
    }
}
