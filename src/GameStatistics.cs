/*
 * Keeps the statistics of one game between two players. The game-wide clock and round count live
 * here, and each player has a PlayerStatistics record. Every per-player call is routed to that
 * record by matching the player against the two passed to the constructor. reset clears both
 * records, the clock and the round count, but keeps the same two players.
 */
using UnityEngine;

public class GameStatistics {

	private AbstractPlayer playerA;
	private AbstractPlayer playerB;
	private PlayerStatistics playerAStatistics;
	private PlayerStatistics playerBStatistics;
	private StopWatch gameTime;
	/// <summary>
	/// Changed only by incrementGameRound and reset; the timers do not touch it.
	/// </summary>
	private int roundsPlayed;

	public GameStatistics(AbstractPlayer playerA, AbstractPlayer playerB) {
		this.playerA = playerA;
		this.playerB = playerB;
		playerAStatistics = new PlayerStatistics();
		playerBStatistics = new PlayerStatistics();
		gameTime = new StopWatch();
		roundsPlayed = 0;
	}

	/// <summary>
	/// Clears the times and counts in place, so the same object serves a new game with the same
	/// players.
	/// </summary>
	public void reset() {
		playerAStatistics.reset();
		playerBStatistics.reset();
		gameTime.reset();
		roundsPlayed = 0;
	}

	public void startGameTime() {
		gameTime.start();
	}

	public void stopGameTime() {
		gameTime.stop();
	}

	public float getGameTime() {
		return gameTime.getTime();
	}

	/// <summary>
	/// The player must be playerA or playerB, as in every per-player method here, or
	/// getPlayerStatistics throws an ArgumentException.
	/// </summary>
	public void startPlayerTime(AbstractPlayer player) {
		getPlayerStatistics(player).startPlayerTime();
	}

	public void stopPlayerTime(AbstractPlayer player) {
		getPlayerStatistics(player).stopPlayerTime();
	}

	public float getPlayerTime(AbstractPlayer player) {
		return getPlayerStatistics(player).getPlayerTime();
	}

	public void incrementGameRound() {
		roundsPlayed++;
	}

	public int getRoundsPlayed() {
		return roundsPlayed;
	}

	public void addStickShot(AbstractPlayer player) {
		getPlayerStatistics(player).addStickShot();
	}

	public void addKubbFallen(AbstractPlayer player) {
		getPlayerStatistics(player).addKubbFallen();
	}

	public void addKubbPlaced(AbstractPlayer player) {
		getPlayerStatistics(player).addKubbPlaced();
	}

	/// <summary>
	/// nrOfKubbs is passed on unchanged, so one call can record several kubbs at once.
	/// </summary>
	public void addKubbPlacedInField(AbstractPlayer player, int nrOfKubbs) {
		getPlayerStatistics(player).addKubbPlacedInField(nrOfKubbs);
	}

	public int getSticksShot(AbstractPlayer player) {
		return getPlayerStatistics(player).getSticksShot();
	}

	/// <summary>
	/// The player's time divided by the sticks shot; 0 before the first shot.
	/// </summary>
	public float getTimePerShot(AbstractPlayer player) {
		PlayerStatistics statistics = getPlayerStatistics(player);
		if (statistics.getSticksShot() > 0) {
			// For example, 90 seconds of player time over 6 sticks gives 15 seconds per shot.
			return statistics.getPlayerTime() / statistics.getSticksShot();
		}
		return 0f;
	}

	public float getKubbsHitPerStickShot(AbstractPlayer player) {
		return getPlayerStatistics(player).getKubbsHitPerStickShot();
	}

	// Looked up by reference; a player that is neither playerA nor playerB is an error.
	private PlayerStatistics getPlayerStatistics(AbstractPlayer player) {
		if (player == playerA) {
			return playerAStatistics;
		}
		if (player == playerB) {
			return playerBStatistics;
		}
		// An unknown player fails loudly here rather than having its numbers silently counted for
		// one of the two.
		throw new System.ArgumentException("Player is not part of this game: " + player);
	}
}
