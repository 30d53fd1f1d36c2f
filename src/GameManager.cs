/*
 * Runs one round of the Game scene. Awake publishes the instance; Start wires the life counter,
 * the chaser and the pickup pool to the runner and records each pickup's start position. Update
 * then advances the distance and brings back pickups that have gone inactive. A caught Food adds
 * to the runner's carried money, a Special adds one to its named special currency in the Wallet,
 * and a null pickup costs a life. When the chaser hits, GameOver stops play, banks the carried
 * money and shows the game-over screen.
 */
using System.Collections.Generic;
using UI.Root;
using UnityEngine;
using Upgrades;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;

    [SerializeField]
    private Runner _runner;
    [SerializeField]
    private Chaser _chaser;
    [SerializeField]
    private LifeCounter _lifeCounter;
    [SerializeField]
    private OneShotSound _soundManager;
    [SerializeField]
    private CollectibleEffect _collectEffectPrefab;
    [SerializeField]
    private GameOverScreen _gameOverScreen;
    [SerializeField]
    private List<Collectible> _collectibles = new List<Collectible>(); //the pool
    [SerializeField]
    private float _gameSpeed = 2f;

    private Vector3[] _startPositions;
    private bool _isPlaying;
    private bool _gamePaused;
    private float _distance;

    public static GameManager Instance { get { return _instance; } }

    public float GameSpeed { get { return _gameSpeed; } }

    public bool GamePaused { get { return _gamePaused; } }

    public bool IsPlaying { get { return _isPlaying; } }

    //whole metres
    public int Distance { get { return (int)_distance; } }

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        _lifeCounter.Init(_runner);

        _chaser.Init(this, _runner);
        _chaser.ChaserHit += GameOver;

        // Start positions share indices with _collectibles, so the pool must stay fixed once Start
        // has run.
        _startPositions = new Vector3[_collectibles.Count];

        for (int a = 0; a < _collectibles.Count; a++)
        {
            _startPositions[a] = _collectibles[a].transform.position;
            _collectibles[a].CollectibleHit += OnCollectibleHit;
            _collectibles[a].Init(this, _runner, _soundManager);
        }

        _isPlaying = true;
    }

    private void Update()
    {
        if (!_isPlaying || _gamePaused)
        {
            return;
        }

        // At speed 2 with 1/60 s frames, 60 frames add 2 metres; Distance truncates, so 1.99 reads
        // as 1.
        _distance += _gameSpeed * Time.deltaTime;

        //a pickup caught or gone off the screen comes back from its start
        for (int a = 0; a < _collectibles.Count; a++)
        {
            if (!_collectibles[a].gameObject.activeSelf)
            {
                _collectibles[a].transform.position = _startPositions[a];
                _collectibles[a].gameObject.SetActive(true);
                // A returning pickup is re-initialized the same way as in Start.
                _collectibles[a].Init(this, _runner, _soundManager);
            }
        }
    }

    //A null collectible is a food that went off the screen
    private void OnCollectibleHit(Collectible collectible, CollectibleItem type, Vector2 position, string specialName)
    {
        if (collectible == null)
        {
            _runner.DecrementLife(1);
            return;
        }

        if (type == CollectibleItem.Food)
        {
            _runner.CarriedMoney++;
        }
        else
        {
            Wallet.AddOrRemoveCurrency(CurrencyType.Special, 1, specialName);
        }

        Instantiate(_collectEffectPrefab, position, Quaternion.identity);

        collectible.DestroyCollectible();
    }

    private void GameOver()
    {
        _isPlaying = false;

        // Food money reaches the wallet only here, at game over, while Special pickups were added
        // as soon as they were caught.
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, _runner.CarriedMoney);

        _gameOverScreen.gameObject.SetActive(true);
    }
}
