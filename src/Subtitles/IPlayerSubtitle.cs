/*
 * Exposes a player's current playing time and whether it is playing.
 */
namespace VeldeFen.Library.Subtitles
{
	public interface IPlayerSubtitle
	{
		float PlayingTime { get; }

		bool IsPlaying { get; }
	}
}
