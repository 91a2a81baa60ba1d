/*
 * Measures elapsed game time from Unity's Time.time, adding up the runs between start() and stop()
 * until reset() clears the total.
 */
using UnityEngine;

public class StopWatch {

	private float startTime;
	private float previousDuration;
	private bool started;
	private bool stopped;

	public StopWatch() {
		reset();
	}

	public void reset() {
		startTime= Time.time;
		previousDuration= 0;
		started= false;
		stopped= false;
	}

	public void start() {
		startTime= Time.time;
		started= true;
		stopped= false;
	}

	public void stop() {
		if (!stopped) {
			previousDuration= getTime();
			stopped= true;
		}
	}

	public bool isStarted() {
		return started;
	}

	public bool isStopped() {
		return stopped;
	}

	public bool isRunning() {
		return isStarted() && !isStopped();
	}

	public float getTime() {
		// Before the first start(), or after reset(), this reads 0, even if stop() was called.
		if (!started) {
			return 0;
		}
		else if (stopped) {
			return previousDuration;
		}
		else {
			// Because start() keeps previousDuration, runs add up: 3s, stop, start, 2s more gives
			// 5.
			return previousDuration + (Time.time - startTime);
		}
	}
}
