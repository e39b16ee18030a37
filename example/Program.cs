// The host's part, which a game's scene and start-up would do: it builds a scene from the
// library's classes on the engine stand-in, plays a story, then plays subtitles, printing what
// the labels and buttons show. Arguments: the language name (English) and the option to choose (0).
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using VeldeFen.Library.Localization;
using VeldeFen.Library.Story;
using VeldeFen.Library.Story.Data;
using VeldeFen.Library.Story.UI;
using VeldeFen.Library.Subtitles;

Application.systemLanguage = LocalizationUtils.ParseCurrentLanguage(args.Length > 0 ? args[0] : "English");
int choice = args.Length > 1 ? int.Parse(args[1]) : 0;
var settings = ScriptableObject.CreateInstance<LocalizationSettings>();
settings.languageList = new List<Language> { Load(SystemLanguage.English), Load(SystemLanguage.Thai) };
LocalizationManager.Instance.InitializeLocalization(settings);

StoryLine intro = Line("intro"), left = Line("left", "left.short"), right = Line("right", "right.short");
StoryLine leftEnd = Line("left.end"), rightEnd = Line("right.end");
var option = ScriptableObject.CreateInstance<StoryOption>();
var wait = ScriptableObject.CreateInstance<StoryWait>();
intro.AddNext(option);
option.AddNext(left);
option.AddNext(right);
left.AddNext(wait);
wait.AddNext(leftEnd);
right.AddNext(rightEnd);
var story = ScriptableObject.CreateInstance<Story>();
story.GetNodes().AddRange(new StoryPoint[] { intro, option, left, right, wait, leftEnd, rightEnd });

var line = Add<TextMeshProUGUI>("Line");
line.gameObject.SetActive(false);
var buttons = new List<TextMeshProUGUI>();
for (int i = 0; i < 2; i++)
{
    var button = new GameObject("Button " + i);
    button.SetActive(false);
    buttons.Add(Add<TextMeshProUGUI>("Label", button.transform));
}
var options = Add<StoryOptionUI>("Options", null, "optionLabels", buttons);
Add<StoryController>("Story", null, "storyLineUI", Add<StoryLineUI>("Line UI", null, "lineLabel", line), "storyOptionUI", options);
bool finished = false;
var onFinished = new UnityEvent();
onFinished.AddListener(() => finished = true);
Add<StoryPlayer>("Story Player", null, "story", story, "onStoryFinished", onFinished).PlayStory();

string shown = null;
while (!finished)
{
    Host.Frame(0.1f);
    if (buttons[0].transform.parent.gameObject.activeSelf)
    {
        Show($"options: [0] {buttons[0].text} | [1] {buttons[1].text}");
        Show($"chose {choice}: {buttons[choice].text}");
        options.OnSelected(choice);
    }
    Show(line.gameObject.activeSelf ? "line: " + line.text : "line hidden");
}

var subtitleLabel = Add<TextMeshProUGUI>("Subtitle");
var subtitles = Add<SubtitlePlayer>("Subtitles", null, "subtitleLabel", subtitleLabel);
var source = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "subtitles.srt")));
var track = new Subtitle();
track.SetSubtitlesSource(source);
var clock = new Clock();
subtitles.Initialize(clock);
subtitles.SetSubtitleSource(source);
while (track.GetNextLine(clock.PlayingTime) != SubtitleLine.Blank)
{
    clock.PlayingTime += 0.1f;
    Host.Frame(0.1f);
    Show(subtitleLabel.enabled ? "subtitle: " + subtitleLabel.text : "subtitle hidden");
}

void Show(string now)
{
    if (now != shown) Console.WriteLine($"{Time.time,5:0.0}s  {now.Replace("\r\n", " / ").Replace("\n", " / ")}");
    shown = now;
}

static Language Load(SystemLanguage language) => new Language
{
    languageID = language,
    languageFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, language + ".txt")))
};

static StoryLine Line(string key, string shortKey = null)
{
    var storyLine = ScriptableObject.CreateInstance<StoryLine>();
    Host.SetField(storyLine, "lineKey", key);
    Host.SetField(storyLine, "hasShortVersion", shortKey != null);
    Host.SetField(storyLine, "lineKeyShort", shortKey);
    return storyLine;
}

// A component with its fields set before Awake, as a scene would hold it.
static T Add<T>(string name, Component parent = null, params object[] fields) where T : Component
{
    var go = new GameObject(name);
    go.SetActive(false);
    go.transform.SetParent(parent == null ? null : parent.transform);
    T component = go.AddComponent<T>();
    for (int i = 0; i < fields.Length; i += 2) Host.SetField(component, (string)fields[i], fields[i + 1]);
    go.SetActive(true);
    return component;
}

// The caller's player, whose time the subtitles follow.
internal class Clock : IPlayerSubtitle
{
    public float PlayingTime { get; set; }
    public bool IsPlaying => true;
}
