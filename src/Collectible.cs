using System;
using UI.Root;
using Upgrades;
using UnityEngine;


public class Collectible : MonoBehaviour
{
    [SerializeField]
    private CollectibleItem _type;//should be set in the inspector depending on the type of the prefab or it can be set dynamically
    [SerializeField]
    private RectTransform _collectibleRectTrans; //The rect trans of collectible for checking purpose

    private OneShotSound _soundManager;
    private GameManager _gameManager;
    private Runner _runner;
    private Transform trans;

    [SerializeField]
    private string _specialName = string.Empty;//The special collectible name

    //The border by which we evaluate if the collectuble is outside the screen
    private float _border;//max.x

    private float _speed; //movement speed


    public event Action<Collectible, CollectibleItem, Vector2, string> CollectibleHit;

    //properties
    public CollectibleItem Type { get { return _type; } }


    private void Awake()
    {
        trans = transform;
    }

    public void Init(GameManager manager, Runner runner, OneShotSound soundManager)
    {
        _soundManager = soundManager;
        _gameManager = manager;
        _runner = runner;
        // Random.Range with ints excludes the max, so only index 0 or 1 is picked, replacing any
        // inspector value.
        _specialName = Wallet.SpecialsAvailable[UnityEngine.Random.Range(0, 2)];

        runner.AddActiveCollectible(this); //Add collectible to the list of active in the runner
    }

    private void Update()
    {           
        //Special Cases
        if (!_gameManager.IsPlaying || _gameManager.GamePaused)
        {
            // While stopped or paused, pickups neither move nor get reported as missed.
            return;
        }


        //get borders from AndroidManager
        _border = AndroidDeviceManager.DeviceManager.CameraSize.x / 2;

        //Main logic
        MoveOnScreen();
        CheckIfOutOfScreen();
    }



    private void OnTriggerEnter2D(Collider2D other)
    {
        //only the runner can do this
        if (other.gameObject != _runner.gameObject)
            return;

        _soundManager.PlaySoundOfIndex((int)_type);


        if (CollectibleHit != null)
            CollectibleHit(this, _type, trans.position, _specialName);
    }

    //When moved to the screen (in front of the Runner)
    private void MoveOnScreen()
    {
        // Same factor as CollectibleEffect keeps pickups and effects in step; GameSpeed 2 gives
        // about 3.02 units per second.
        _speed = 1.5079645f * _gameManager.GameSpeed;

        //Moved to the left
        trans.Translate(-_speed * Time.deltaTime, 0, 0);
    }

    private void CheckIfOutOfScreen()
    {
        if (!IsVisible(_collectibleRectTrans))
            OutOfScreen();
    }

    //When goes out of screen via the left border
    private void OutOfScreen()
    {
        if (_type == CollectibleItem.Food && CollectibleHit != null)
        {
            Vector3 pos = new Vector3(-7.5f, trans.position.y, 0);
            // Missed food is reported with a null collectible and an empty special name, so
            // listeners must accept a null sender.
            CollectibleHit(null, _type, pos, string.Empty);
        }

        _runner.RemoveActiveCollectible(this);
        DestroyCollectible();
    }


    //Performs destroing the collectible via pooling
    public void DestroyCollectible()
    {
        // Deactivated rather than destroyed so the pool can reuse it; OnDisable also drops it from
        // the runner.
        gameObject.SetActive(false);
    }


    //Is collectible foward the left border
    private bool IsVisible(RectTransform rect)
    {
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);

        float maxX = Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x );
        // Only leaving past the left edge counts; CameraSize.x of 10 gives border 5, so hidden
        // once the rightmost corner is below -5.
        return !(maxX < -_border);
    }

    private void OnDisable()
    {
        _runner.RemoveActiveCollectible(this);
    }

}
