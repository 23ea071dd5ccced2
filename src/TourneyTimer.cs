/*
 * Each update while the tourney UI may show, writes the time left of the tourney timer event into
 * both timer texts.
 */
using System;
using Welrinor.Mogas.API;
using Welrinor;

public class TourneyTimer : WelrinorUpdater {
	public static event Action TourneyEnded = delegate { };
	public WelrinorText PremiumTimerText;
	public WelrinorText NormalTimerTimerText;

	protected override void WelrinorUpdate() {
		base.WelrinorUpdate();
		if(WelrinorSingleton<MogasTourneyManager>.Instance.CanShowTourneyUI())
			UpdateTimers();
	}

    private void UpdateTimers() {
		TimeSpan remainingTime = WelrinorEventManager.Instance.GetTimeRemaining(MogasTourneyManager.TIMER_EVENT_TOURNEY);
		// One second or less counts as ended. With an ongoing league id, TourneyEnded is raised;
		// otherwise the tourney is refreshed. This repeats on every update while the condition
		// holds.
		if(remainingTime.TotalSeconds > 1) {
			NormalTimerTimerText.Set(remainingTime.ToWelrinorString());
			PremiumTimerText.Set(remainingTime.ToWelrinorString());
		}else {
			if(WelrinorSingleton<MogasTourneyManager>.Instance.LocalTourneyData.OnGoingTourneyLeagueId != null) {
				TourneyEnded();
			} else {
				WelrinorSingleton<MogasTourneyManager>.Instance.RefreshTourney();
			}

			NormalTimerTimerText.Set("Tourney ended");
			PremiumTimerText.Set("Tourney ended");
		}
	}
}
