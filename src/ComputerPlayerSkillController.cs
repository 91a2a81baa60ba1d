/*
 * Derives a skill level for the computer player from its opponent's play: time per shot, kubbs hit
 * per stick, and base kubbs down. Each statistic is mapped with its min and max, shaped by its
 * curve, clamped to 0..1 and weighted. The weighted sum is multiplied by a platform factor and
 * passed through skillLevelBoostCurve, and the hit and placement ratios scale that level by fixed
 * multipliers. Start must run first, because it finds the opponent and the weight total that every
 * influence divides by.
 */
using UnityEngine;

public class ComputerPlayerSkillController : MonoBehaviour {

    public float timePerShotMin = 3;
    public float timePerShotMax = 10;
    public float timePerShotWeight = 2;
    public AnimationCurve timePerShotSkillLevelCurve;
    public float hitsPerShotMin;
    public float hitsPerShotMax = 10;
    public float hitsPerShotWeight = 5;
    public AnimationCurve hitsPerShotToSkillLevelCurve;
    public float baseKubbDownMin;
    public float baseKubbDownMax = 5;
    public float baseKubbDownWeight = 3;
    public AnimationCurve baseKubbDownToSkillLevelCurve;

    public AnimationCurve skillLevelBoostCurve;

    /// <summary>
    /// These multipliers turn the skill level into success ratios; for example, a skill level of
    /// 0.8 times the default 0.5 gives a base kubb hit ratio of 0.4.
    /// </summary>
    public float skillLevelFieldKubbHitMultiplier = 1; //0=always fail, 1=never fail
    public float skillLevelBaseKubbHitMultiplier = 0.5f; //0=always fail, 1=never fail
    public float skillLevelKingHitMultiplier = 0.85f; //0=always fail, 1=never fail
    public float skillLevelKubbPlacementMultiplier = 0.6f; // 0=always fail, 1=never fail
    public float multiplyerWebPlayer = 1;
    public float multiplyeAndroidAr = 1;
    public float multiplyerAndroidNonAr = 1;
    public float multiplyerComputerVr = 1;
    public float multiplyerComputerNonVr = 1;
    /// <summary>
    /// When set, the skill level is 0, so every ratio computed from it is 0 as well.
    /// </summary>
    public bool alwaysMiss = false;

    public PlayingField playingField;

    private ComputerPlayer player;
    private AbstractPlayer opponent;
    private float totalWeight;

    // Use this for initialization
    void Start () {
        player = GetComponent<ComputerPlayer>();
        opponent = playingField.getOtherPlayer(player);
        // With the default weights 2, 5 and 3 the total is 10, so the three influences count at
        // most 0.2, 0.5 and 0.3.
        totalWeight =  timePerShotWeight + hitsPerShotWeight + baseKubbDownWeight;
    }

    //skill level, where 0 means every throw should miss
    public float calculateSkillLevel() {
        if (alwaysMiss) {
            return 0;
        }
        
        // Evaluated anew on every call, so each ratio reflects the game statistics at that moment.
        float skillLevelInput = calculateSkillLevelInput();
        float skillLevel = skillLevelBoostCurve.Evaluate(skillLevelInput);
        return skillLevel;
    }

    public float calculateSkillLevelInput() {
        float skillLevelInput = 0;
        skillLevelInput += getTimePerShotInfluence();
        skillLevelInput += getHitPerShotInfluence();
        skillLevelInput += getBaseKubbInfluence();
        // Each influence is clamped to 0..1 before weighting, and the weights divide by their own
        // total, so the sum lies in 0..1 before this multiplier.
        skillLevelInput *= getPlatformMultiplier();
        return skillLevelInput;
    }

    public float calculateKubbPlacementSuccessRatio() {
        return calculateSkillLevel() * skillLevelKubbPlacementMultiplier;
    }

    public float calculateFieldKubbHitRatio() {
        return calculateSkillLevel() * skillLevelFieldKubbHitMultiplier;
    }

    public float calculateBaseKubbHitRatio() {
        return calculateSkillLevel() * skillLevelBaseKubbHitMultiplier;
    }

    public float calculateKingHitRatio() {
        return calculateSkillLevel() * skillLevelKingHitMultiplier;
    }

    public float getTimePerShotInfluence() {
        //only if the opponent has shot at least once
        if (playingField.getGameStatistics().getSticksShot(opponent) > 0) {
            float timePerShot = playingField.getGameStatistics().getTimePerShot(opponent);
            float mappedTimePerShot = MathUtils.mapToZeroToOne(timePerShot, timePerShotMin, timePerShotMax);
            float influenceByTimePerShot = Mathf.Clamp01(timePerShotSkillLevelCurve.Evaluate(mappedTimePerShot));
            return influenceByTimePerShot * (timePerShotWeight / totalWeight);
        }
        return 0;
    }

    public float getHitPerShotInfluence() {
        float hitsPerShot = playingField.getGameStatistics().getKubbsHitPerStickShot(opponent);
        float mappedHitsPerShot = MathUtils.mapToZeroToOne(hitsPerShot, hitsPerShotMin, hitsPerShotMax);
        float influenceByHitsPerShot = Mathf.Clamp01(hitsPerShotToSkillLevelCurve.Evaluate(mappedHitsPerShot));
        return influenceByHitsPerShot * (hitsPerShotWeight / totalWeight);
    }

    public float getBaseKubbInfluence() {
        // Five base kubbs are counted per side; for example, with two upright kubbs in the
        // returned list, three count as down.
        int baseKubbDown = 5 - playingField.getUprightBasekubbsInOtherHalf(opponent).Count;
        float mappedBaseKubbDown = MathUtils.mapToZeroToOne(baseKubbDown, baseKubbDownMin, baseKubbDownMax);
        float influenceByBaseKubbDown = Mathf.Clamp01(baseKubbDownToSkillLevelCurve.Evaluate(mappedBaseKubbDown));
        return influenceByBaseKubbDown * (baseKubbDownWeight / totalWeight);
    }

    public float getPlatformMultiplier() {
        if (PlatformUtil.getInstance().isWebplayer()) {
            return multiplyerWebPlayer;
        } else if (PlatformUtil.getInstance().isAndroidAR()) {
            return multiplyeAndroidAr;
        } else if (PlatformUtil.getInstance().isAndroidNonAR()) {
            return multiplyerAndroidNonAr;
        } else if (PlatformUtil.getInstance().isComputerVR()) {
            return multiplyerComputerVr;
        } else if (PlatformUtil.getInstance().isComputerNonVR()) {
            return multiplyerComputerNonVr;
        }
      // Checks run in order and the first match wins; if no platform check matches, the multiplier
      // is 1.
      return 1;
    }
}
