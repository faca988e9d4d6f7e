/*
 * Drives the player's ball visuals and collisions. Init applies the current skin's sprite and
 * trail colour. OnDead spawns the death effect tinted with that trail colour and hides the ball,
 * and OnRevive shows it again at its parent's origin. Touching an obstacle-tagged or wall-tagged
 * collider kills the Player singleton, and touching the end wall completes the level.
 */
using UnityEngine;

public class Ball : MonoBehaviour, ITick
{
    [Header("Components")]
    public SpriteRenderer _ballBorder;
    public SpriteRenderer _ballSprite;
    public Trail trail;

    [Header("Move configs")]
    public GameObject centerPoint;
    public GameObject anchorPoint;
    public GameObject tangentPoint;

    void Start ()
	{     
    }

    public void Init(CharacterSkin characterSkin)
    {
        gameObject.SetActive(true);
        _ballSprite.sprite = characterSkin.spritePreview;
        trail.Active();

        trail.SetColor(characterSkin.trailColor);
    }

    public void SetSortingOrder(int index)
    {
        // The sprite sits one sorting step above the trail, so the trail always draws underneath
        // it: index 3 puts the trail at 3 and the ball at 4.
        _ballSprite.sortingOrder = index + 1;
        trail.SetSortingOrder(index);
    }

    public void OnDead()
    {
        Player player = Singleton<Player>.Instance;
        CharacterSkin skin = Singleton<DataManager>.Instance.GetCurrentCharacterSkin();
        var fx = Instantiate(player.fxDead, transform.position, player.fxDead.transform.localRotation);
        var fxMain = fx.GetComponent<ParticleSystem>().main;
        fxMain.startColor = skin.trailColor;
        trail.active = false;
        trail.Deactive();

        gameObject.SetActive(false);
    }

    public void OnRevive()
    {
        trail.Active();
        gameObject.SetActive(true);
        // Zero local position puts the ball back on its parent's origin before play resumes.
        transform.localPosition = Vector3.zero;
    }

    public void Tick(float dt)
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Constant.TAG_OBSTACLE) || other.CompareTag(Constant.TAG_WALL))
        {
            Singleton<Player>.Instance.Die();
            return;
        }
        if (other.CompareTag(Constant.TAG_END_WALL))
        {
            Singleton<Player>.Instance.Completed();
        }
    }
}
