using System.Collections;
using UnityEngine;

/// <summary>
/// A circle that the game steers. It wanders the map during a round.
/// </summary>
public class AIPlayer : Player
{
    void Awake()
    {
        isMyPlayer = false;
        playerName = gameObject.name;
    }

    void Start()
    {
        playerNameText.text = playerName;
        StartCoroutine("changeDirection");
    }

    IEnumerator changeDirection()
    {
        while (true)
        {
            direction = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)).normalized;
            yield return new WaitForSeconds(3);
        }
    }

    void Update()
    {
        GameManager game = GameManager.instance;
        if (game.gameState != GameStates.INGAME)
        {
            return;
        }

        Vector3 position = transform.position + direction * Time.deltaTime * speed;
        transform.position = new Vector3(Mathf.Clamp(position.x, game.mapDimensionMinX, game.mapDimensionMaxX), 0, Mathf.Clamp(position.z, game.mapDimensionMinZ, game.mapDimensionMaxZ));
    }

    // The other half of Player.OnTriggerEnter's rule: a strictly higher score eats the local player.
    new void OnTriggerEnter(Collider collider)
    {
        Player player = collider.gameObject.GetComponent<Player>();
        if (collider.tag == "Player" && score > player.score)
        {
            player.killMyPlayer();
        }
    }

    public void killAI()
    {
        GameManager.instance.sessionKillCount++;
        score = 0;
        arrangeSize();
        transform.position = GameManager.instance.getRandomPosition();
    }
}
