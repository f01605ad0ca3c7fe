/*
 * Drives the player's disc: while the round is INGAME it steers by mouse drag, clamps the position
 * to GameManager's map bounds and makes the main camera follow and pull back as the disc grows.
 * Score drives both scale and speed through arrangeSize. AddPoint adds 1, and touching an AIPlayer
 * whose score is not higher adds 2 and calls killAI on it. killMyPlayer zeroes the score and ends
 * the round through GameManager. Score text and the "+1" popup go through UIManager.instance and a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Player: MonoBehaviour
{
    public TextMeshPro playerNameText;
    public TextMeshPro scoreAnimText;
    public float speed = 5f;
    /// <summary>
    /// Starts as +X so the disc moves before any drag, is replaced while the button is held and is
    /// zeroed on release.
    /// </summary>
    protected Vector3 direction = Vector3.right;
    public GameObject engagedTarget;
    
    [HideInInspector]
    public bool isMyPlayer = true;

    [HideInInspector]
    public string playerName;

    public int score = 0;
    Vector3 previousPos;
    Vector3 currentPos;

    /// <summary>
    /// Counts down each INGAME frame and wraps back to 5 once below zero; it is set to 5 after
    /// eating an AI and to 3 on death.
    /// </summary>
    public float lastEatTime = 5;
    public int playerID;

    public GameObject outerCircleGo;
    public Collider circle;
    
    
    // Start is called before the first frame update
    void Start()
    {
        isMyPlayer = true;
        outerCircleGo.GetComponent<MeshRenderer>().material = MaterialManager.instance.materialList[1];
        nameUpdated();

        GameManager.instance.continueClicked();
    }

    private void Update()
    {

        if(GameManager.instance.gameState != GameStates.INGAME)
        {
            return;
        }

        lastEatTime -= Time.deltaTime;
        if(lastEatTime < 0)
        {
            lastEatTime = 5;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The press point stays fixed for the whole drag, so steering follows the offset from
            // where the press began, like a virtual joystick.
            previousPos = Input.mousePosition; //current
            
            if (GameManager.instance.gameState == GameStates.NOTPLAYING)
            {
                Invoke("delayStart", 0.2f);
                return;
            }
        }

        if (GameManager.instance.gameState == GameStates.INGAME)
        {
            if (Input.GetMouseButton(0))
            {
                currentPos = Input.mousePosition;

                // Example: press at (100,100), pointer now at (130,60); the diff (30,-40) scales
                // to (6,-8) and normalizes to (0.6,-0.8), giving direction (0.6,0,-0.8). A zero
                // offset normalizes to zero and stops the disc.
                float diffX = (currentPos - previousPos).x;
                float diffY = (currentPos - previousPos).y;

                diffX *= 0.2f;
                diffY *= 0.2f;
                Vector2 correctedDir = new Vector2(diffX, diffY).normalized;

                // Screen Y maps to world Z and world Y stays 0, so motion stays on the ground
                // plane.
                direction = new Vector3(correctedDir.x, 0, correctedDir.y);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                previousPos = Vector3.zero;
                direction = Vector3.zero;
            }
        }


        // speed is in world units per second.
        transform.position += direction * Time.deltaTime * speed;

        // Each clamp also forces Y to 0, keeping the disc on the plane.
        if (transform.position.x >= GameManager.instance.mapDimensionMaxX)
        {
            transform.position = new Vector3(GameManager.instance.mapDimensionMaxX, 0, transform.position.z);
        }

        if (transform.position.z >= GameManager.instance.mapDimensionMaxZ)
        {
            transform.position = new Vector3(transform.position.x, 0, GameManager.instance.mapDimensionMaxZ);
        }

        if (transform.position.x <= GameManager.instance.mapDimensionMinX)
        {
            transform.position = new Vector3(GameManager.instance.mapDimensionMinX, 0, transform.position.z);
        }

        if (transform.position.z <= GameManager.instance.mapDimensionMinZ)
        {
            Debug.Log(" $$$ upss :" + GameManager.instance.mapDimensionMinZ);
            transform.position = new Vector3(transform.position.x, 0, GameManager.instance.mapDimensionMinZ);
        }

        // Camera height and distance grow with scale; at scale 300 both extras are 3, so the
        // camera sits at Y 18 and 16.6 behind on Z.
        Camera.main.transform.position = new Vector3(transform.position.x, 15 + getCameraExtraYValue(), transform.position.z - 13.6f - getCameraExtraZValue());
    }

    /// <summary>
    /// Runs by name through Invoke; it clears the drag anchor and switches the game to INGAME.
    /// </summary>
    void delayStart()
    {
        previousPos = Vector3.zero;
        GameManager.instance.gameState = GameStates.INGAME;
    }





    public void OnTriggerEnter(Collider collider)
    {
        
        Debug.Log(" $$$ collider.tag : " + collider.tag);
        
        if (collider.tag == "AIPlayer")
        {
            AIPlayer aiPlayer = collider.gameObject.GetComponent<AIPlayer>();
            // On equal scores the player still eats the AI. Only a strictly higher AI score, or no
            // round, blocks it.
            if (this.score < aiPlayer.score || GameManager.instance.gameState != GameStates.INGAME)
            {
                return;
            }


            // Size and speed are recomputed before the UI shows the new score, and the AI is
            // removed last.
            lastEatTime = 5;
            score = score + 2;
            arrangeSize();
            UIManager.instance.UpdateScore(score);
            aiPlayer.killAI();
        }
    }


    /// <summary>
    /// Acts only during INGAME, so calls after gameOver has changed the state leave the score
    /// alone.
    /// </summary>
    public void killMyPlayer()
    {
        Debug.Log(" $$$ Killing Me");
        if(GameManager.instance.gameState == GameStates.INGAME)
        {
            lastEatTime = 3;
            score = 0;
            arrangeSize();
            GameManager.instance.gameOver();
        }
    }


    public void resetScore()
    {
        score = 0;
        UIManager.instance.UpdateScore(0);
    }

    

    /// <summary>
    /// Restores the minimum 150 scale without touching score, then places the camera at once so it
    /// does not lag a frame.
    /// </summary>
    public void resetPosition(Vector3 startingPos)
    {
        float size = 150;
        transform.localScale = new Vector3(size, 1, size);
        transform.position = startingPos;
        Camera.main.transform.position = new Vector3(transform.position.x, 15 + getCameraExtraYValue(), transform.position.z - 13.6f - getCameraExtraZValue());
    }

    public void nameUpdated()
    {
        playerName = nameScript.instance.getPlayerName();
        playerNameText.text = playerName;
    }

    /// <summary>
    /// Example: score 10 gives size 300 and, for the own player, speed 4.5. Size caps at 5000 from
    /// score 324; own speed floors at 1.1125 from score 78; other players' speed floors at 1.5 from
    /// score 90.
    /// </summary>
    public void arrangeSize()
    {
        if(this.gameObject != null)
        {
            float minSize = 150;
            float size = minSize + 15 * score;

            size = Mathf.Min(size, 5000);
            transform.localScale = new Vector3(size, 1, size);

            if (isMyPlayer)
            {
                speed = 5 - 0.05f * score;
                speed = Mathf.Max(speed, 1.1125f);
            }
            else
            {
                speed = 6 - 0.05f * score;
                speed = Mathf.Max(speed, 1.5f);
            }
        }



    }

    public void AddPoint()
    {
        score += 1;
        arrangeSize();

        if (isMyPlayer)
        {
            UIManager.instance.UpdateScore(score);
            // Restarting by name cancels a running popup, so quick successive points reset the
            // animation instead of overlapping.
            StopCoroutine("doScoreAnim");
            StartCoroutine("doScoreAnim");
        }
    }

    /// <summary>
    /// Shows "+1", nudges it along local Z each frame for about half a second, then clears the
    /// text.
    /// </summary>
    IEnumerator doScoreAnim()
    {
        scoreAnimText.text = "+1";
        scoreAnimText.transform.localPosition = new Vector3(-0.006f, 1f, 0.0008f);
        float timer = 0.5f;


        while (true)
        {
            yield return new WaitForEndOfFrame();
            scoreAnimText.transform.localPosition += new Vector3(0, 0, 0.0002f);
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                scoreAnimText.text = string.Empty;
                break;
            }

        }
    }


    /// <summary>
    /// Zero while scale is 150 or less; every 50 scale units above that adds one unit.
    /// </summary>
    float getCameraExtraYValue()
    {
        float scale = transform.localScale.x - 150;
        if (scale < 0)
        {
            return 0;
        }

        return (scale / 50.0f);
    }

    float getCameraExtraZValue()
    {
        float scale = transform.localScale.z - 150;
        if (scale < 0)
        {
            return 0;
        }

        return (scale / 50.0f);
    }

    /// <summary>
    /// Multiplies the X and Z extents of the collider's world bounding box, giving the box
    /// footprint rather than a circle's area.
    /// </summary>
    public float GetAreaOfCircle()
    {
        return circle.bounds.size.x * circle.bounds.size.z;
       
    }
}
