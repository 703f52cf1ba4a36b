/*
 * Controls one letter cell in a grid. typeHarf 1 cells read tabsize from the manager and score,
 * giftLevel and coin values from PlayerPrefs, while typeHarf 0 cells are forced white and marked
 * selected. Each cell finds its letter's index in horoofAll and shows the letter on a TextMesh.
 * neighborListCreat turns the direction flags into grid indices. activeNeiChekd, rerun every frame
 * while WordState is 0, keeps the neighbours whose cell in the manager's javabLockList has
 * WordState 0. Update also runs a move toward jTarget after goToJavab and a scale state machine
 * driven by startHarfScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class horoof : MonoBehaviour
{

    public GameObject gManager;
    public int tabsize;

    public int javabNum;

    /// <summary>
    /// Direction flags set to 1 choose which neighbours neighborListCreat adds.
    /// </summary>
    public int upState;
    public int downState;
    public int rightState;
    public int leftState;
    public int upRight;
    public int upLeft;
    public int downRight;
    public int downLeft;
    public int neighbor;
    public List<int> neighborList;
    public List<int> activeNeighbor;

    public int acChekTik;
    public Sprite firstBack;
    public Sprite pressBack;
    public GameObject harfTexMesh;
    public int score; //score var
    public int currentCoin; //coin var
    public string harf;
    public int wordType;
    public int WordState;
    public int levely; //level number in harf script

    private int oneTimeLoad;
    private SpriteRenderer myRenderer;
    public List<string> horoofAll;
    public List<string> javabha;
    public int javabsLength;
    private int nextlevel;
    private int touchCount;
    public float step;
    public int midleChek = 1;

    public AudioClip truSound;
    public AudioClip mistSound;
    public AudioClip impact;
    public AudioClip winSound;

    private AudioSource winAudio;
    private SpriteRenderer nextButtonRenderer;
    private BoxCollider2D nextButtonColider;
    private int javabCompletCount;
    private int javabIconPos;

    public Text coinText;
    public Text levelText;
    public Text scoreText;


    private string coinTextString;
    public int giftLevel;
    public int lastLevelOnlocked;
    public int touchSelected;

    public int typeHarf;
    public float timer;
    public int startGo;
    public GameObject jTarget;

    public int cellState;
    /// <summary>
    /// Scale phase: 0 grows to firstScale (typeHarf 1 only), 1 shrinks to near zero, 2 grows back,
    /// and 3 is idle.
    /// </summary>
    public int startHarfScale;
    public int startHarfPos;
    public Vector3 firstPos;
    public float firstScale;
    /// <summary>
    /// A value of 1 pauses every scale phase in Update.
    /// </summary>
    public int harfDorost;
    public float distFromFPos;



    // Use this for initialization
    void Start()
    {
        if (typeHarf == 1)
        {
            startHarfPos = 1;
            tabsize = gManager.GetComponent<gameManager>().tabSize;
            // A colour whose blue and green are both under 0.5 counts as already selected. Update
            // repeats this check every frame, and nothing in this class sets the flag back to 0.
            if (gameObject.GetComponent<SpriteRenderer>().color.b < 0.5 & gameObject.GetComponent<SpriteRenderer>().color.g < 0.5)
            {
                touchSelected = 1;
            }
            wordType = 1;
            harfAdad();
            score = PlayerPrefs.GetInt("pscore");
            giftLevel = PlayerPrefs.GetInt("pgiftLevel");
            currentCoin = PlayerPrefs.GetInt("pcurrentCoin");

            myRenderer = gameObject.GetComponent<SpriteRenderer>();
            myRenderer.sprite = firstBack;
            // Random.Range with ints excludes the upper bound, so this gives 950 to 998 times the
            // frame time. Update overwrites step once an animation runs.
            step = Time.deltaTime * Random.Range(950, 999);
            winAudio = GetComponent<AudioSource>();

            activeNeiChekd();
        }

        if (typeHarf == 0)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.white;
            touchSelected = 1;
            harfAdad();
            myRenderer = gameObject.GetComponent<SpriteRenderer>();
            myRenderer.sprite = firstBack;


        }
    }

    // Update is called once per frame
    void Update()
    {
        if (WordState == 0 && typeHarf == 1)
        {
            activeNeiChekd();

        }
        if (gameObject.GetComponent<SpriteRenderer>().color.b < 0.5 & gameObject.GetComponent<SpriteRenderer>().color.g < 0.5)
        {
            touchSelected = 1;
        }
        else
        { }
        if (startGo == 1)
        {
            timer += Time.deltaTime;
            // timer is shared with the scale phases and is not reset here, so a scale phase
            // running at the same time advances it twice per frame.
            step = timer / 5.0f;
            transform.position = Vector3.Lerp(transform.position, jTarget.transform.position - new Vector3(0, 0, 0.1f), step);
            transform.localScale = Vector3.Lerp(transform.localScale, jTarget.transform.localScale / 1.15f, step);
            // Vector3.Lerp clamps its fraction to 1, so by the time timer reaches 5 seconds x and
            // y equal the target's exactly, and this exact comparison ends the move.
            if (transform.position.x == jTarget.transform.position.x & transform.position.y == jTarget.transform.position.y)
            {
                startGo = 0;
            }

        }

        if (harfDorost != 1)
        {
            if (typeHarf == 1 && startHarfScale == 0)
            {
                timer += Time.deltaTime;
                step = timer / 5.0f;
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(firstScale, firstScale, firstScale), step);
                // Lerp reaches firstScale exactly at the latest when step hits 1, so this phase
                // lasts up to 5 seconds of timer.
                if (transform.localScale.x >= firstScale)
                {
                    startHarfScale = 3;
                    timer = 0;
                }
            }
            if (startHarfScale == 1)
            {
                timer += Time.deltaTime;
                step = timer / 5.0f;
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), step);
                // Shrinking stops below 0.1 rather than at 0, and timer restarts for the growth
                // phase.
                if (transform.localScale.x < 0.1)
                {
                    startHarfScale = 2;
                    timer = 0;
                }
            }
            if (startHarfScale == 2)
            {
                timer += Time.deltaTime;
                step = timer / 5.0f;
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(firstScale, firstScale, firstScale), step);
                if (transform.localScale.x >= firstScale)
                {
                    startHarfScale = 3;
                    timer = 0;
                }
            }
        }
    }

    IEnumerator yieldSecond()
    {
        yield return new WaitForSeconds(2);
    }

    void harfAdad()
    {
        // horoofAll needs at least 34 entries or indexing throws. A later duplicate match
        // overwrites an earlier one, and no match leaves wordType unchanged.
        for (int i = 0; i < 34; i++)
        {
            if (string.Equals(harf, horoofAll[i]))
            {
                // wordType is one-based: a letter at horoofAll[4] gives 5.
                wordType = i + 1;
                harfTexMesh.GetComponent<TextMesh>().text = harf;
                if (i == 33) { }
            }
        }
    }

    public void activeNeiChekd()
    {
        // The list is rebuilt from scratch on each call, so it reflects only the neighbours'
        // current WordState. Every index in neighborList must be valid in javabLockList.
        activeNeighbor.Clear();
        for (int i = 0; i < neighborList.Count; i++)
        {
            GameObject neighborCell = gManager.GetComponent<gameManager>().javabLockList[neighborList[i]];
            if (neighborCell.GetComponent<horoof>().WordState == 0)
            {
                activeNeighbor.Add(neighborList[i]);
            }
        }
    }

    /// <summary>
    /// The sound methods need winAudio, which Start caches only for typeHarf 1 cells.
    /// </summary>
    public void touchSelect()
    {
        touchSelected = 1;
        winAudio.PlayOneShot(impact);
    }

    public void mistSounder()
    {
        winAudio.PlayOneShot(mistSound);
    }


    public void trueSounder()
    {
        winAudio.PlayOneShot(truSound);
    }





    /// <summary>
    /// Indices assume row-major order with tabsize cells per row. With tabsize 5 and javabNum 12,
    /// up gives 7, down 17, right 11, left 13, upRight 6, upLeft 8, downRight 16 and downLeft 18.
    /// Entries are appended without clearing, and negative results are printed but still added.
    /// </summary>
    public void neighborListCreat()
    {

        if (upState == 1)
        {
            int neighborCell = javabNum - tabsize;
            neighborList.Add(neighborCell);
        }
        if (rightState == 1)
        {
            int neighborCell = javabNum - 1;
            neighborList.Add(neighborCell);
        }
        if (leftState == 1)
        {
            int neighborCell = javabNum + 1;
            neighborList.Add(neighborCell);
        }
        if (downState == 1)
        {
            int neighborCell = javabNum + tabsize;
            neighborList.Add(neighborCell);
        }
        if (upRight == 1)
        {
            int neighborCell = javabNum - tabsize - 1;
            if (neighborCell < 0) { print(" numadd  error =" + neighborCell + " and tabsize = " + tabsize); }
            neighborList.Add(neighborCell);
        }
        if (upLeft == 1)
        {
            int neighborCell = javabNum - tabsize + 1;
            if (neighborCell < 0) { print(" numadd  error"); }
            neighborList.Add(neighborCell);
        }
        if (downRight == 1)
        {
            int neighborCell = javabNum + tabsize - 1;
            if (neighborCell < 0) { print(" numadd  error"); }
            neighborList.Add(neighborCell);
        }
        if (downLeft == 1)
        {
            int neighborCell = javabNum + tabsize + 1;
            if (neighborCell < 0) { print(" numadd  error"); }
            neighborList.Add(neighborCell);
        }

    }




    /// <summary>
    /// Sets the same flag as touchSelect without playing a sound.
    /// </summary>
    public void disableHarf()
    {
        touchSelected = 1;
    }



    public void changeSprit()
    {
        myRenderer.sprite = pressBack;
    }

    public void FirstSprit()
    {
        myRenderer.sprite = firstBack;
    }

    /// <summary>
    /// Update then moves and scales the cell toward target until their x and y match.
    /// </summary>
    public void goToJavab(GameObject target)
    {
        startGo = 1;
        jTarget = target;
    }


}
