using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A scene singleton that holds the map, the players and the timed session of a round.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameStates gameState = GameStates.NOTPLAYING;

    public float mapDimensionMinX = -20;
    public float mapDimensionMaxX = 20;
    public float mapDimensionMinZ = -20;
    public float mapDimensionMaxZ = 20;

    // The local player and the AI players, set by the scene.
    public List<Player> players = new List<Player>();

    public int sessionLength = 60;
    public int sessionKillCount = 0;

    void Awake()
    {
        instance = this;
    }

    public void continueClicked()
    {
        gameState = GameStates.NOTPLAYING;

        foreach (Player player in players)
        {
            player.resetScore();
            player.arrangeSize();

            if (player.isMyPlayer)
            {
                player.resetPosition(new Vector3((mapDimensionMinX + mapDimensionMaxX) / 2, 0, (mapDimensionMinZ + mapDimensionMaxZ) / 2));
            }
            else
            {
                player.transform.position = getRandomPosition();
            }
        }
    }

    public void sessionStarted()
    {
        gameState = GameStates.INGAME;
        sessionKillCount = 0;
        StartCoroutine("sessionTimer");
    }

    IEnumerator sessionTimer()
    {
        int remainingTime = sessionLength;

        while (true)
        {
            UIManager.instance.updateSessionInfo(remainingTime, sessionKillCount);

            if (remainingTime < 0)
            {
                gameState = GameStates.NOTPLAYING;
                UIManager.instance.timeout(players.OrderByDescending(player => player.score).ToList());
                break;
            }

            yield return new WaitForSeconds(1.0f);
            remainingTime -= 1;
        }
    }

    public void gameOver()
    {
        StopCoroutine("sessionTimer");
        UIManager.instance.gameOver();
        continueClicked();
    }

    public Vector3 getRandomPosition()
    {
        return new Vector3(Random.Range(mapDimensionMinX, mapDimensionMaxX), 0, Random.Range(mapDimensionMinZ, mapDimensionMaxZ));
    }
}
