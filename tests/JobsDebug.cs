using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The developer's debug jobs through the program as started (HostSession against the server stand-in): the debug
	/// settings window (the host's `debug`, as the engine's editor opens it) and what its switches change in a round.
	/// </summary>
	public class JobsDebug
	{
		/// <summary>The debug settings window: its toggle for STOP_GAME_TIMER (labelled with the switch's name) stops the
		/// round's clock while it is on, and the clock runs again once it is switched off; its popup list puts the skill
		/// button on the left (before the pause button, on the right by default, in the screen's order); then, at Home, the
		/// stamina test button "Clear Stamina" takes the hearts, so that Play offers no round.</summary>
		[Fact]
		public void DebugWindowStopsTheGameTimerPutsTheSkillButtonLeftAndClearStaminaTakesTheHearts()
		{
			using HostSession s = JobsStart.Home("Debug");
			Assert.Contains("m_label: STOP_GAME_TIMER", s.Do("debug"));
			s.Tap("STOP_GAME_TIMER");
			Assert.DoesNotContain("no active popup list", s.Do("pick SkillButtonPosition Left"));
			s.Tap("return_btn");

			string round = JobsPuzzle.StartRound(s);
			Assert.True(round.IndexOf("[UiSkillGauge(Clone)]") < round.IndexOf("[PauseButton]"), round);
			string time = JobsPuzzle.Label(round, "m_timeLabel");
			Assert.Equal("60", time);
			Assert.Equal(time, JobsPuzzle.Label(s.Do("frames 90"), "m_timeLabel"));

			s.Do("debug");
			s.Tap("STOP_GAME_TIMER");
			s.Tap("return_btn");
			Assert.True(int.Parse(JobsPuzzle.Label(s.Do("frames 90"), "m_timeLabel")) < int.Parse(time), s.screen);

			// At Home, rounds spend the hearts over the full count ("+N") until one is missing and its timer runs; then the
			// stamina test button "Clear Stamina" takes the hearts the game holds, so that Play offers no round.
			s.Tap("PauseButton");
			for (int i = 0; i < 20 && Regex.IsMatch(JobsPuzzle.Label(s.Tap("m_quitButton"), "m_recoveryTimeLabel"), @"^\+|^00:00$"); i++)
			{
				s.CloseStartupPopups();
				JobsPuzzle.StartRound(s);
				s.Tap("PauseButton");
			}
			Assert.Matches("^0[0-9]:[0-5][0-9]$", JobsPuzzle.Label(s.screen, "m_recoveryTimeLabel"));
			s.Do("debug");
			s.Tap("return_btn");
			s.Tap("Clear Stamina");
			s.Tap("m_playBtn");
			Assert.Contains("INFO_NO_HEART", s.Tap("NormalPlayButton"));
		}
	}
}
