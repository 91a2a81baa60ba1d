using UnityEngine;

public class Timer {

	private float duration;
	private float startTime;
	private bool started;

	public Timer() : this(0) {
	}

	public Timer(float seconds) {
		duration = seconds;
		started = false;
	}

	public void start() {
		startTime = Time.time;
		started = true;
	}

	/// <summary>
	/// Sets a new duration, then starts from now.
	/// </summary>
	public void start(float seconds) {
		duration = seconds;
		start();
	}

	public bool isActive() {
		return started;
	}

	// A timer that was never started is neither up nor running.
	public bool isTimeUp() {
		return started && Time.time - startTime >= duration;
	}

	public bool isStillRunning() {
		return started && !isTimeUp();
	}

	public float getPercentageComplete() {
		if (!started) {
			return 0;
		}
		// A zero duration counts as complete as soon as it starts.
		if (duration <= 0) {
			return 1;
		}
		return Mathf.Clamp01((Time.time - startTime) / duration);
	}
}
