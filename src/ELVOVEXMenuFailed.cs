/*
 * Each time the failed menu is enabled, it sets its two target rows to a checked or unchecked
 * icon, reading the finished level's state from LevelManager. Row 2 shows whether the score
 * reached star1, and row 1 tests the condition for the level's target type. For a target other
 * than BLOCKS, INGREDIENT, COLLECT or SCORE, row 1's icons keep whatever state they had.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXMenuFailed : MonoBehaviour
{
    [SerializeField]
    private Transform TargetCheck1;

    [SerializeField]
    private Transform TargetCheck2;

    [SerializeField]
    private Transform TargetUnCheck1;

    [SerializeField]
    private Transform TargetUnCheck2;

    private void OnEnable()
    {
        SetTargets();
    }

    private void SetTargets()
    {
        // Row 2 is met once Score equals or exceeds star1; for example, star1 300 with Score 300
        // shows the check.
        if (LevelManager.Score < LevelManager.THIS.star1)
        {
            TargetCheck2.gameObject.SetActive(false);
            TargetUnCheck2.gameObject.SetActive(true);
        }
        else
        {
            TargetCheck2.gameObject.SetActive(true);
            TargetUnCheck2.gameObject.SetActive(false);
        }

        if (LevelManager.THIS.target == Target.BLOCKS)
        {
            // A blocks target counts as met only when no target blocks remain.
            if (LevelManager.THIS.TargetBlocks > 0)
            {
                TargetCheck1.gameObject.SetActive(false);
                TargetUnCheck1.gameObject.SetActive(true);
            }
            else
            {
                TargetCheck1.gameObject.SetActive(true);
                TargetUnCheck1.gameObject.SetActive(false);
            }
        }
        else if(LevelManager.THIS.target == Target.INGREDIENT || LevelManager.THIS.target == Target.COLLECT)
        {
            // With block items present, both the ingredient counts and the remaining blocks must
            // be cleared for a check.
            if (LevelManager.THIS._isHaveblockitem)
            {
                if (LevelManager.THIS.IsHaveIngrCountTarget() || LevelManager.THIS.TargetBlocks > 0)
                {
                    TargetCheck1.gameObject.SetActive(false);
                    TargetUnCheck1.gameObject.SetActive(true);
                }
                else
                {
                    TargetCheck1.gameObject.SetActive(true);
                    TargetUnCheck1.gameObject.SetActive(false);
                }
            }
            else
            {
                if (LevelManager.THIS.IsHaveIngrCountTarget())
                {
                    TargetCheck1.gameObject.SetActive(false);
                    TargetUnCheck1.gameObject.SetActive(true);
                }
                else
                {
                    TargetCheck1.gameObject.SetActive(true);
                    TargetUnCheck1.gameObject.SetActive(false);
                }
            }
        }
        else if (LevelManager.THIS.target == Target.SCORE)
        {
            // Uses the same star1 test as row 2, so for a score target both rows always match.
            if (LevelManager.Score < LevelManager.THIS.star1)
            {
                TargetCheck1.gameObject.SetActive(false);
                TargetUnCheck1.gameObject.SetActive(true);
            }
            else
            {
                TargetCheck1.gameObject.SetActive(true);
                TargetUnCheck1.gameObject.SetActive(false);
            }
        }
    }
}
