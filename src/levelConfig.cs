/*
 * Runs one level. On Start it finds shared scene objects by tag, optionally spawns the GUI and
 * sets up the move meter, drops the characters in with a bounce tween, then starts them and
 * removes the input-blocking wall. On timed levels a once-per-second coroutine calls minusMove,
 * which lowers the meter, retires award icons and ends the level in a loss at zero. checkHappy
 * counts happy characters and leads to levelEndSuccess, which picks an award from the remaining
 * moves and stores it through PlayerPrefs. The win and lose flags keep both endings from running
 * for the same level.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class levelConfig : MonoBehaviour
{
    public int levelNumber;
    public GameObject textVorspan;
    /// <summary>
    /// Characters are raised by this height before the fall and tweened down by the same amount, so
    /// they land where they were placed.
    /// </summary>
    float fallDistance = 3000f;
    public int happyPartyrs;
    public GameObject[] Partyrs;
    public AnimationCurve bounceCurve;
    /// <summary>
    /// Delay before the first character falls; each further character follows 0.2 seconds later.
    /// </summary>
    float wait = 0.7f;
    public bool win;
    bool lose;
    public bool allowGUI = true;
    GameObject BlockActionWall;
    public levelMusicScript levelMusicSource;
    public float levelVolume = 0.7f;
    public bool hasMusic = true;
    cameraMovement cameraMovement;
    int awardNrForSave;

    //timed stage / countdown
    public bool timeLevel;
    public bool counting;
    /// <summary>
    /// Below this remaining count the meter changes colour; activateCounter replaces the default 5
    /// with 30% of movesCount.
    /// </summary>
    int criticalCount = 5;

    //move counter stage
    public bool countMoves;
    /// <summary>
    /// Remaining moves, or seconds on timed levels; minusMove decrements it and the award
    /// thresholds below are compared against it.
    /// </summary>
    public int movesCount;
    public int goldMoves;
    public int silverMoves;
    public int bronzeMoves;
    TextMesh movesCountText;
    public GameObject awardMeter;
    float meterLength;
    Vector3 leftScreenPoint;
    /// <summary>
    /// World units the award meter drops per move, set in activateCounter.
    /// </summary>
    float countMoveDistance;


    public bool tutorial;

    public GameObject GuiObj;

    public GameObject[] musicButtons;

    //keeps only one countdown running at a time
    int alarmInstances = 0;

    //if in space, start everything without falling
    public bool spaceLevel;

    levelProgress levelProgress;

    public void Awake()
    {
        // Replaces any array assigned in the inspector with two empty slots.
        musicButtons = new GameObject[2];
    }

    public void Start()
    {
        // FindWithTag returns null when no object has the tag, so Start throws here if the scene
        // lacks these objects.
        levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
        levelProgress.CurrentLevelNr = levelNumber;
        cameraMovement = GameObject.FindWithTag("MainCamera").GetComponent<cameraMovement>();
        levelMusicSource = GameObject.FindWithTag("levelMusicScript").GetComponent<levelMusicScript>();
        cameraMovement.currentLevelObj = gameObject;

        // activateCounter below reads GuiObj, so the GUI has to be created before it runs.
        if (allowGUI)
        {
            GuiObj = Instantiate(cameraMovement.GUIObj) as GameObject;
            GuiObj.transform.parent = gameObject.transform;
            GuiObj.SetActive(true);
        }

        BlockActionWall = GameObject.FindWithTag("blockWall");

        if (countMoves)
        {
            activateCounter();
        }
      
        // Without an intro text object, input is unblocked when the fall ends and level music
        // starts; with one, both are left for other code.
        if (textVorspan != null)
        {
            bool allowActionInTheEnd = false;
            StartCoroutine(initiatePartyrsFall(allowActionInTheEnd));
        }
        else
        {
            bool allowActionInTheEnd = true;
            StartCoroutine(initiatePartyrsFall(allowActionInTheEnd));
            StartCoroutine(activateMusic());            
        }              

    }

    /// <summary>
    /// Links every character to this config, drops them unless in space, waits one more second,
    /// starts them and optionally unblocks input.
    /// </summary>
    public IEnumerator initiatePartyrsFall(bool allowActionInTheEnd)
    {
        foreach (GameObject partyrobj in Partyrs)
        {
            if (partyrobj.GetComponent<PartyrMovement>() != null)
            {
                partyrobj.GetComponent<PartyrMovement>().levelConfig = gameObject.GetComponent<levelConfig>();
            }
        }
                
        if (!spaceLevel)
        {
            foreach (GameObject partyrobj in Partyrs)
            {
                if (partyrobj.GetComponent<PartyrMovement>() != null)
                {
                    partyrobj.transform.localPosition += new Vector3(0, fallDistance, 0);
                    partyrobj.GetComponent<PartyrMovement>().levelConfig = gameObject.GetComponent<levelConfig>();
                }
            }
            
            // Returns once every fall has been launched, not finished. With three characters: 0.7
            // + 3 × 0.2 = 1.3 s, plus the 1 s wait gives 2.3 s, after the last one-second tween
            // (started at 1.1 s) has ended.
            yield return StartCoroutine(makePartyrsFall());
        }
        

        yield return new WaitForSeconds(1);

        startPartyrsForGame();
        if (allowActionInTheEnd)
        {
            AllowAction();
        }
    }
    

    public IEnumerator makePartyrsFall()
    {
        yield return new WaitForSeconds(wait);
        foreach (GameObject partyrobj in Partyrs)
        {
            if (partyrobj.GetComponent<PartyrMovement>() != null)
            {
                partyrFall(partyrobj);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    public void partyrFall(GameObject partyrObj)
    {
        // Pushed 500 back on z; the relative tween below adds z 500 again while lowering y by
        // fallDistance over one second.
        partyrObj.transform.localPosition -= new Vector3(0, 0, 500);

        TweenParms tween = new TweenParms()
            .Prop("localPosition", new Vector3(0, -fallDistance, 500), true)
            .Ease(bounceCurve)
            .Loops(1);


        HOTween.To(partyrObj.transform, 1, tween).Play();
       
    }

    public void startPartyrsForGame()
    {
        foreach (GameObject p in Partyrs)
        {
            // Assumes every element has a Partyr component, unlike the fall loops, which skip
            // objects without PartyrMovement.
            StartCoroutine(p.gameObject.GetComponent<Partyr>().gameStart());
        }
    }

    public void doCheckPosition(GameObject PartyrObj)
    {
        PartyrObj.GetComponent<PartyrMovement>().setPosition();
    }

    public void AllowAction()
    {
        BlockActionWall.gameObject.SetActive(false);
        // The timer starts only on timed levels not yet won; timeTickingStart guards against a
        // second running countdown.
        if (timeLevel && !win)
        {
            StartCoroutine(timeTickingStart());
        }
    }

    public void BlockAction()
    {       
        BlockActionWall.gameObject.SetActive(true);
        // Shown again at x = -500, keeping its current y and z.
        BlockActionWall.transform.localPosition = new Vector3(-500, BlockActionWall.transform.localPosition.y, BlockActionWall.transform.localPosition.z);
       
    }

    public void activateCounter()
    {
        GuiObj.GetComponent<GUIScript>().Counter.SetActive(true);
        if (timeLevel)
        {
            GuiObj.GetComponent<GUIScript>().clock.SetActive(true);
        }

        awardMeter = GameObject.FindWithTag("awardMeter");
        GameObject topPoint = GameObject.FindWithTag("meterTopPoint");
        GameObject bottomPoint = GameObject.FindWithTag("meterBottomPoint");
        GameObject gold = GameObject.FindWithTag("meterGold");
        GameObject silver = GameObject.FindWithTag("meterSilber");

        // Resets the meter to a fixed starting local position before its travel is computed.
        awardMeter.transform.localPosition = new Vector3(-1567.392f, -225.236f, -161.41f);
        
        // Only the vertical distance counts. With a 300-unit meter and 20 moves, each move is 15
        // units, and a goldMoves of 15 puts the gold icon 225 units above the bottom point.
        meterLength = Vector3.Distance(new Vector3(0, topPoint.transform.position.y, 0), new Vector3(0, bottomPoint.transform.position.y, 0));

        countMoveDistance = meterLength / movesCount;

        movesCountText = GameObject.FindWithTag("countText").GetComponent<TextMesh>();
        movesCountText.text = movesCount + "";

        gold.transform.position = new Vector3(gold.transform.position.x,  (goldMoves * countMoveDistance) + bottomPoint.transform.position.y, gold.transform.position.z);
        silver.transform.position = new Vector3(silver.transform.position.x, (silverMoves * countMoveDistance) + bottomPoint.transform.position.y, silver.transform.position.z);
        
        // For 20 moves this gives round(6.0) = 6.
        criticalCount = Mathf.RoundToInt(movesCount * 0.3f);
    }

    public IEnumerator timeTickingStart()
    {
        // Without an intro text, a 1.5 s pause passes before counting begins.
        if(textVorspan == null)
        {
            yield return new WaitForSeconds(1.5f);
        }

        if (alarmInstances < 1)
        {
            counting = true;

            if (!GuiObj.GetComponent<GUIScript>().clock.animation.isPlaying)
            {
                GuiObj.GetComponent<GUIScript>().clock.animation.Play("clock animation");
            }

            alarmInstances++;

            while (counting)
            {
                yield return new WaitForSeconds(1);
                // Rechecked after the wait so that a stop during that second does not cost a move.
                if (counting)
                {
                    minusMove();
                }
            }

            alarmInstances--;
        }
    }

    /// <summary>
    /// Only on move-counting levels: decrements, shows the count, tweens the meter down one step
    /// over 0.1 s, then runs the threshold checks.
    /// </summary>
    public void minusMove()
    {
        if (countMoves)
        {
            movesCount--;
            movesCountText.text = movesCount + "";


            TweenParms awardMeterTween = new TweenParms()
            .Prop("position", new Vector3(0, -countMoveDistance, 0), true)
            .Ease(EaseType.EaseOutBounce)
            .Loops(1);

            HOTween.To(awardMeter.transform, 0.1f, awardMeterTween).Play();
            
            checkMoves();
        }
    }

    public void checkMoves()
    {
        // Once below the critical count, the colour change and clock animation are triggered again
        // on every call.
        if (movesCount < criticalCount)
        {
            GuiObj.GetComponent<GUIScript>().changeMeterColor();
            if (timeLevel)
            {
                GuiObj.GetComponent<GUIScript>().clock.animation.Play("clock animation");                
            }
        }

        TweenParms iconTween = new TweenParms().Prop("position", new Vector3(300, 0, 500), true).Loops(1);

        // Exact equality makes this fire once, on the step that leaves the gold threshold: with
        // goldMoves 15 it fires at 14, sliding the icon 300 on x and 500 on z over one second.
        if (movesCount == (goldMoves -1))
        {
            GameObject gold = GameObject.FindWithTag("meterGold");
            HOTween.To(gold.transform, 1, iconTween).Play();
        }

        if (movesCount == (silverMoves -1 ))
        {
            GameObject silver = GameObject.FindWithTag("meterSilber");
            HOTween.To(silver.transform, 1, iconTween).Play();
        }
        // At zero on a timed level the clock stops and a loss starts unless the level already
        // ended; untimed levels reach zero through checkHappy.
        if (timeLevel && movesCount == 0)
        {
            counting = false;

            GuiObj.GetComponent<GUIScript>().clock.animation.Play("clock lose animation");
                        
            if (!win && !lose)
            {
                lose = true;
                StartCoroutine(levelEndLose());
            }
        }
    }

    /// <summary>
    /// Recounts happy characters from scratch; null entries are skipped but still counted in
    /// Partyrs.Length.
    /// </summary>
    public IEnumerator checkHappy()
    {
        happyPartyrs = 0;
        foreach (GameObject Partyr in Partyrs)
        {
            if (Partyr != null)
            {
                Partyr.GetComponent<Partyr>().checkHappy();
                if (Partyr.GetComponent<Partyr>().happy)
                {
                    happyPartyrs++;
                }
            }
        }
        if (happyPartyrs >= Partyrs.Length && !win)
        {
            // Set before yielding so that further calls cannot start a second success.
            win = true;

            if (tutorial)
            {
                StartCoroutine(textVorspan.GetComponent<vorspan>().vorspanDisable());
            }
            yield return StartCoroutine(levelEndSuccess());            

        }
        // Moves have run out without a win; levelEndLose itself sets lose or switches to success.
        if (movesCount <= 0 && countMoves && !win && !lose)
        {
            StartCoroutine(levelEndLose());
        }
    }

    public IEnumerator activateMusic()
    {
        levelMusicSource.currentLevel = gameObject.GetComponent<levelConfig>();
        yield return new WaitForSeconds(0.1f);
        levelMusicSource.levelStart();
    }

    public void activateLevelMusic(float time, float delay)
    {
        levelMusicSource.gameObject.GetComponent<levelMusicScript>().enableMusic(time, delay);
    }

    public void disableLevelMusic(float time, float delay)
    {
        StartCoroutine(levelMusicSource.gameObject.GetComponent<levelMusicScript>().disableMusic(time, delay));
    }

    public IEnumerator levelEndSuccess()
    {

        BlockAction();
        counting = false;
        yield return new WaitForSeconds(0.2f);
        // Restores normal game speed before the win sequence.
        Time.timeScale = 1;
        // happyPartyrs is rechecked because levelEndLose can also start this; if not everyone is
        // happy, win is cleared and play and the clock resume.
        if (happyPartyrs >= Partyrs.Length)
        {
            setWinAnimation();
            
            moveGUIonWin();
            
            if (countMoves)
            {
                string awardname = string.Empty;
                // With goldMoves 15 and silverMoves 10, 12 remaining gives silver and 2; zero
                // remaining leaves an empty name and whatever award number was already held.
                if (movesCount>= goldMoves)
                {
                    awardname = "gold";
                    awardNrForSave = 3;
                }

                else if (movesCount >= silverMoves)
                {
                    awardname = "silver";
                    awardNrForSave = 2;
                }

                else if (movesCount > 0)
                {
                    awardname = "bronze";
                    awardNrForSave = 1;
                }
                // Progress is saved before the 4.5 s pause that precedes the camera's win
                // sequence.
                save();
                yield return new WaitForSeconds(4.5f);
                StartCoroutine(cameraMovement.onWin(awardname));
            }
            else
            {
                // Levels without a move counter take the tutorial win path.
                StartCoroutine(cameraMovement.onTutorialWin());
                save();
            }

        }
        else
        {
            win = false;
            AllowAction();
            counting = timeLevel;
        }


    }

    public void moveGUIonWin()
    {
        if (GuiObj != null)
        {
                        

            // After a 2 s delay the GUI slides 630 units right over one second, then DestoryGui
            // removes it.
            TweenParms guiTween = new TweenParms()
                .Prop("position", new Vector3(630, 0, 0), true)
                .Ease(EaseType.EaseInSine)
                .Loops(1)
                .Delay(2)
                .OnComplete(DestoryGui);


            HOTween.To(GuiObj.transform, 1, guiTween).Play();
        }
    }

    public void DestoryGui()
    {
        Destroy(GuiObj);
    }
       

    public void setWinAnimation()
    {
        foreach (GameObject Partyr in Partyrs)
        {
            // Each character needs an Animator among its children, or this throws.
            Partyr.transform.GetComponentInChildren<Animator>().SetBool("win", true);
        }
        cameraMovement.startConfetti();
        
    }

    public IEnumerator levelEndLose()
    {
        // Does nothing once the level is won; otherwise blocks input and either turns into a
        // success, if everyone is happy by now, or shows the loss after 3 s.
        if (!win)
        {
            BlockAction();

            if (happyPartyrs >= Partyrs.Length)
            {
                win = true;
                StartCoroutine(levelEndSuccess());
            }
            else
            {
                lose = true;
                yield return new WaitForSeconds(3);
                StartCoroutine(cameraMovement.onLose());
            }
        }
    }

    /// <summary>
    /// Marks the level as completed, keeps the higher of the stored and new award, unlocks the next
    /// level's button and records this as the last level played.
    /// </summary>
    public void save()
    {        

        // This local hides the field of the same name and is fetched again by tag.
        levelProgress levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
        PlayerPrefs.SetInt("level" + levelNumber, 1);
        if (PlayerPrefs.HasKey("levelAward" + levelNumber))
        {
            int oldAward = PlayerPrefs.GetInt("levelAward" + levelNumber);
            if (awardNrForSave > oldAward)
            {
                PlayerPrefs.SetInt("levelAward" + levelNumber, awardNrForSave);
            }            
        }
        else
        {
            PlayerPrefs.SetInt("levelAward" + levelNumber, awardNrForSave);
        }
        
        // levelButtons is indexed by levelNumber, so a level's number must be a valid index into
        // it.
        levelProgress.levelButtons[levelNumber].GetComponent<levelScript>().unlockNext();
        PlayerPrefs.SetInt("lastLevel", levelNumber);
        levelProgress.SaveProgress(levelNumber);
    }

   
}
