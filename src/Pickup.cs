using UnityEngine;

/// <summary>
/// A pickup on the map. A player that touches it during a round gains a point, and it moves elsewhere.
/// </summary>
public class Pickup : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        Player player = collider.gameObject.GetComponent<Player>();

        if (player == null || GameManager.instance.gameState != GameStates.INGAME)
        {
            return;
        }

        player.AddPoint();
        transform.position = GameManager.instance.getRandomPosition();
    }
}
