/*
 * Moves a chaser that trails the runner and closes in as the runner's LifePercent drops, raising
 * ChaserHit when it touches the runner. Init must be called before it moves, and it stays still
 * while the game is paused or not playing.
 */
using System;
using UnityEngine;

public class Chaser : MonoBehaviour 
{
    public event Action ChaserHit;

    [SerializeField]
    private GameManager _gameManager;
    [SerializeField]
    private Runner      _runner;

    private float _startX;
    private bool _isChasing;
    private float _speed;

    public void Init(GameManager manager, Runner runner)
    {
        _gameManager = manager;
        _runner = runner;

        _isChasing = true;

        _startX = transform.position.x;
    }

    private void Update ()
    {
        if (!_isChasing || _gameManager.GamePaused
                        || !_gameManager.IsPlaying)
        {
            return;
        }

        MoveOnScreen();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_runner == null || other.gameObject != _runner.gameObject) return;

        if (ChaserHit != null)
        {
            // Chasing stops only when a handler is subscribed, so a hit with no listener leaves it
            // chasing.
            _isChasing = false;

            ChaserHit();
        }
    }

    private void MoveOnScreen()
    {        
        _speed = _gameManager.GameSpeed;

        var finalPosition = new Vector3(transform.position.x, 
            _runner.transform.position.y - 1f, transform.position.z);

        // With gap d = runnerX - _startX - 1.5, the target is x = _startX + d * (1 - LifePercent):
        // at LifePercent 1 it stays at _startX, and at 0 it sits 1.5 units behind the runner.
        finalPosition.x = _startX + (_runner.transform.position.x - _startX - 1.5f) 
                - (_runner.transform.position.x - _startX - 1.5f) * _runner.LifePercent;

        // Lerping by speed * deltaTime eases toward the target each frame instead of snapping to
        // it.
        transform.position = Vector3.Lerp(transform.position, finalPosition,
            _speed * Time.deltaTime);
    }
}
