/*
 * Counts one player's thrown sticks, knocked kubbs and placed kubbs, and times their play with a
 * StopWatch, turning the counts into accuracy ratios.
 */
using UnityEngine;

public class PlayerStatistics
{
    int sticksShot;
    int kubbsFallen;
    int kubbPlaced;
    //The number of kubbs in the field that is also a part of a player side 
    // A way of detirmaning a players accuracy
    int kubbPlacedInField;

    StopWatch playerTime;
    public PlayerStatistics()
    {
        reset(); 
    }

    public void reset()
    {
        sticksShot      = 0;
        kubbsFallen     = 0;
        kubbPlaced      = 0;
        kubbPlacedInField = 0;

        // A new StopWatch replaces the old one, so any time measured before a reset is lost.
        playerTime = new StopWatch();
    }

    public void startPlayerTime()
    {
        playerTime.start();
    }

    public void stopPlayerTime()
    {
        playerTime.stop();
    }

    public float getPlayerTime()
    {
        return playerTime.getTime();
    }

    public void addStickShot()
    {
        sticksShot++;
    }

    public void addKubbFallen()
    {
        kubbsFallen++;
    }

    public void addKubbPlaced()
    {
        kubbPlaced++;
    }

    /// <summary>
    /// Adds a count rather than incrementing, so one call can credit several kubbs.
    /// </summary>
    public void addKubbPlacedInField(int nrOfKubbs)
    {
        kubbPlacedInField += nrOfKubbs;
    }

    public int getSticksShot()
    {
        return sticksShot;
    }

    public int getKubbsFallen()
    {
        return kubbsFallen;
    }

    public int getKubbsPlaced()
    {
        return kubbPlaced;
    }

    public int getKubbPlacedInField()
    {
        return kubbPlacedInField;
    }

    public float getKubbsHitPerStickShot()
    {
        // Avoids dividing by zero; for example, 3 kubbs fallen over 4 sticks gives 0.75.
        if (sticksShot > 0)
            return (float)kubbsFallen / sticksShot;
        else
            return 0f;
    }

    public float getKubbsPlacementSuccessRate()
    {
        // Share of placed kubbs that landed in the field, so 2 of 5 gives 0.4; with none in the
        // field it returns 0.
        if (kubbPlacedInField > 0)
            return (float)kubbPlacedInField / kubbPlaced;
        else
            return 0f;
    }
}
