/*
 * Each frame, shows the subtitle line that matches the linked player's playback time on a
 * TextMeshPro label. Initialize supplies the time source, and SetSubtitleSource loads the lines.
 * Update only looks up a new line when none is cached or the current one has ended, and it hides
 * the label during gaps, before a line starts, and whenever playback stops. Thai text passes
 * through ThaiFontAdjuster, as in LocalizationManager.
 */
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using VeldeFen.Library.Localization;

namespace VeldeFen.Library.Subtitles
{
    public class SubtitlePlayer : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI subtitleLabel;
        
        private readonly Subtitle subtitles = new Subtitle();

        private IPlayerSubtitle player;

        private SubtitleLine currentLine;

        public void SetSize(bool large)
        {
            // Large is 100 points and normal is 76.
            subtitleLabel.fontSize = large ? 100f : 76f;
        }

        public void SetSubtitleFontSIze(float fontSIze)
        {
            subtitleLabel.fontSize = fontSIze;
        }

        public void Initialize(IPlayerSubtitle player)
        {
            this.player = player;
        }

        public void SetSubtitleSource([NotNull] TextAsset subtitleSource)
        {
            subtitles.SetSubtitlesSource(subtitleSource);
            // Clearing the cached line forces the next Update to look up a line in the new source.
            currentLine = null;
        }

        private void Update()
        {
            if (player == null  
                || !player.IsPlaying)
            {
                subtitleLabel.enabled = false;
                return;
            }

            // Once a line is cached, lookups only happen after its end time passes, which keeps
            // GetNextLine's scan off most frames.
            if (currentLine == null || player.PlayingTime > currentLine.To)
            {
                currentLine = subtitles.GetNextLine(player.PlayingTime);
                string textToDisplay = currentLine.Text;

                if (LocalizationManager.Instance.currentLanguage == SystemLanguage.Thai)
                {
                    textToDisplay = ThaiFontAdjuster.Adjust(textToDisplay);
                }

                subtitleLabel.text = textToDisplay;
            }

            // A label whose next line has not started yet stays hidden until From, while its text
            // is already set.
            if (currentLine == SubtitleLine.Blank || currentLine.From > player.PlayingTime)
            {
                subtitleLabel.enabled = false;
                return;
            }

            subtitleLabel.enabled = true;
        }

        public void SetEnabled(bool subEnabled)
        {
            // Disabling the component stops Update, so the label is hidden here directly.
            enabled = subEnabled;
            if (!subEnabled)
            {
                subtitleLabel.enabled = false;
            }
            else
            {
                // Re-enabling drops the cached line, because playback may have moved on while
                // updates were off.
                currentLine = null;
            }
        }
    }
}
