/*
 * Scrolls this effect left every frame, using the same speed factor as collectible movement.
 */
using UnityEngine;

public class CollectibleEffect : MonoBehaviour
{
    private Transform trans;
    private float speed;

    private void Awake()
    {
        trans = transform;
    }

    private void Update()
    {
        speed = 1.5079645f * GameManager.Instance.GameSpeed;
        // Scaling by deltaTime keeps the drift frame-rate independent.
        trans.Translate(-speed * Time.deltaTime, 0, 0);
    }

}
