/*
 * Animates a collected board piece flying to a target point. OnStart keeps the LevelManager, plays
 * a collect sound and starts the OnProgress coroutine. The coroutine waits the given delay, then
 * shrinks and moves the object at the same time over 0.6 seconds. When the move ends, the piece
 * reports itself to the LevelManager, marks itself moved and destroys its GameObject, so each
 * OnStart call leads to one report.
 */
using UnityEngine;
using System.Collections;

public class ELVOVEXItemProperty : MonoBehaviour, SMPIItemPropertyEvent
{
    public enum ITEMPROPERTYTYPE
    {
        ITEM,
        BLOCK,
        INGREDIENT,
        ROOTTREE,
    }
    public ITEMPROPERTYTYPE itemPropertyType;
    public int key;
    public int rows;
    public int cols;
    public bool isRootTree;

    public bool isMoving = false;
    public bool isMoved = false;

    private LevelManager levelManager_;

    public void OnStart(Vector3 position, float timeDelay, LevelManager levelManager, bool isCheckWinlose)
    {
        levelManager_ = levelManager;
        // Sound choice uses the isRootTree flag, not the ROOTTREE enum value. BLOCK items and
        // root-tree items play collect_bush_root, and every other item plays collectIncredient.
        if (itemPropertyType != ITEMPROPERTYTYPE.BLOCK && !isRootTree)
        {
            SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.collectIncredient);
        }else{
            SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.collect_bush_root);
        }
        StartCoroutine(OnProgress(position,timeDelay, isCheckWinlose));
    }

    public IEnumerator OnProgress(Vector3 position ,float timeDelay, bool isCheckWinlose)
    {

        yield return new WaitForSeconds(timeDelay);

        // Starts at 1.2 times size with z at -15 and shrinks toward 0.35. It uses the same 0.6
        // second duration and easing as the move, so both tweens end together.
        Vector3 scale_ = new Vector3(1.2f,1.2f,-15f);
        Vector3 scaleTarget = new Vector3(0.35f,0.35f,1f);
        gameObject.transform.localScale = scale_;
        GameObjectAnimation.ScaleTo(gameObject,scaleTarget,0.6f,LeanTweenType.easeOutSine);

        GameObjectAnimation.MoveTo(gameObject, position, 0.6f, LeanTweenType.easeOutSine, () =>
        {
            // The report comes before Destroy. Unity removes the object only at the end of the
            // frame, so isMoved can still be read during that frame.
            levelManager_.IngredientCountTarget(this, isCheckWinlose);
            isMoved = true;
            Destroy(gameObject);
        }
        );

    }


}
