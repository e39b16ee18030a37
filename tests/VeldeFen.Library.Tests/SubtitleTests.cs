/*
 * Drives SubtitlePlayer and Subtitle with a two-cue SRT text and a clock the test sets by hand. It
 * checks which cue is shown for a given playing time, and what shows between or after cues, while
 * paused or while disabled. It also checks font sizing. The second cue is Thai text, which comes
 * back with a character replaced once Thai is the current language.
 */
using TMPro;
using UnityEngine;
using VeldeFen.Library.Localization;
using VeldeFen.Library.Subtitles;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class SubtitleTests : SceneTest
    {
        /// <summary>
        /// Cue 1 runs from 1.0 to 2.5 s with two text rows, and cue 2 runs from 4.0 to 5.0 s.
        /// </summary>
        private const string Srt = "1\n00:00:01,000 --> 00:00:02,500\nFirst line\nsecond row\n\n2\n00:00:04,000 --> 00:00:05,000\n\u0E01\u0E48";

        /// <summary>The caller's player: a clock the test moves.</summary>
        private class Clock : IPlayerSubtitle
        {
            public float PlayingTime { get; set; }
            public bool IsPlaying { get; set; } = true;
        }

        private readonly Clock clock = new Clock();
        private readonly TextMeshProUGUI label = Label(null);

        /// <summary>
        /// Sets the time and runs one 0.1 s frame so the player updates. It returns null whenever
        /// the label is disabled.
        /// </summary>
        private string ShownAt(float time)
        {
            clock.PlayingTime = time;
            Host.Frame(0.1f);
            return label.enabled ? label.text : null;
        }

        [Fact]
        public void ShowsTheLineWhoseSpanHoldsThePlayersTime()
        {
            Application.systemLanguage = SystemLanguage.Thai;
            // An empty Thai translation file is enough to make Thai the current language.
            LocalizationManager.Instance.InitializeLocalization(Settings(Translation(SystemLanguage.Thai, "")));
            var player = Make<SubtitlePlayer>(null, "subtitleLabel", label);
            player.Initialize(clock);
            player.SetSubtitleSource(new TextAsset(Srt));

            Assert.Null(ShownAt(0.5f));
            // Two-row cues come back joined by CRLF, even though the source separates them with
            // LF.
            Assert.Equal("First line\r\nsecond row", ShownAt(1.5f));
            Assert.Null(ShownAt(3f));
            Assert.Equal("\u0E01\uF70A", ShownAt(4.5f));
            Assert.Null(ShownAt(6f));
            // A paused player hides the subtitle even inside a cue, and SetEnabled(false) does the
            // same.
            clock.IsPlaying = false;
            Assert.Null(ShownAt(1.5f));
            clock.IsPlaying = true;
            player.SetEnabled(false);
            Assert.Null(ShownAt(1.5f));
            player.SetEnabled(true);
            Assert.Equal("First line\r\nsecond row", ShownAt(1.5f));

            // SetSize(true) sets the label to 100, and SetSubtitleFontSIze sets the size directly.
            player.SetSize(true);
            Assert.Equal(100f, label.fontSize);
            player.SetSubtitleFontSIze(50f);
            Assert.Equal(50f, label.fontSize);
        }

        [Fact]
        public void GivesBlankAtTheEdges()
        {
            var subtitle = new Subtitle();
            // With no source, or with an empty one, GetNextLine returns the shared Blank instance.
            Assert.Same(SubtitleLine.Blank, subtitle.GetNextLine(1f));
            subtitle.SetSubtitlesSource(new TextAsset(""));
            Assert.Same(SubtitleLine.Blank, subtitle.GetNextLine(1f));
            subtitle.SetSubtitlesSource(new TextAsset(Srt));
            // At exactly 2.5 s, the end of cue 1, the result is Blank. At 2.6 s the next line is
            // already cue 2, though it starts at 4.0. Past the last cue's end, at 5.1 s, the
            // result is Blank again.
            Assert.Same(SubtitleLine.Blank, subtitle.GetNextLine(2.5f));
            Assert.Equal(2, subtitle.GetNextLine(2.6f).Index);
            Assert.Same(SubtitleLine.Blank, subtitle.GetNextLine(5.1f));
        }
    }
}
