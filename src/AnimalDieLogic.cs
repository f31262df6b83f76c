/*
 * Counts one kill toward the level-mode target when the animal on this GameObject dies. Start
 * caches whichever of the six animal components are attached, plus the scene's LevelModeTarget.
 * Update then polls their isDie flags every frame and increments the matching kill counter on that
 * target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimalDieLogic : MonoBehaviour
{
    /// <summary>
    /// Cleared by whichever check fires first, so a corpse whose isDie stays true adds at most one
    /// kill across all six checks.
    /// </summary>
    bool canDo = true;
    AnimalHP bear;
    Pig pig;
    Dear dear;
    Goat goat;
    Bull bull;
    Wolf wolf;

    LevelModeTarget lmt;
    // Start is called before the first frame update
    void Start()
    {
        bear = GetComponent<AnimalHP>();
        pig = GetComponent<Pig>();
        dear = GetComponent<Dear>();
        goat = GetComponent<Goat>();
        bull = GetComponent<Bull>();
        wolf = GetComponent<Wolf>();

        lmt = FindObjectOfType<LevelModeTarget>();
    }

    // Update is called once per frame
    void Update()
    {
        // Outside the scene named LevelMode, a missing target ends the frame here. Counting
        // continues only when a target was found or the scene is LevelMode.
        if (lmt == null)
        {
            if (SceneManager.GetActiveScene().name != "LevelMode")
            {
                return;
            }
        }

            if (bear != null && bear.isDie && canDo)
            {

                lmt.killBearAmount += 1;
                canDo = false;
            }
            if (pig != null && pig.isDie && canDo)
            {
                lmt.killPigAmount += 1;
                canDo = false;
            }
            if (dear != null && dear.isDie && canDo)
            {
                lmt.killDearAmount += 1;
                canDo = false;
            }
            if (goat != null && goat.isDie && canDo)
            {
                lmt.killGoatAmount += 1;
                canDo = false;
            }
            if (wolf != null && wolf.isDie && canDo)
            {
                lmt.killWolfAmount += 1;
                canDo = false;
            }
            if (bull != null && bull.isDie && canDo)
            {
                lmt.killBullAmount += 1;
                canDo = false;
            }
        
    }
}
