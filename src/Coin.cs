/*
 * A pooled pickup. On the first touch by a player-tagged collider it credits the Player and spawns
 * a collect effect and a "+N" text sprite showing the configured score per coin. It then posts
 * OnPlusCoin and returns itself to the pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DemoObserver;

public class Coin : Entity
{
    protected bool _collected;

    public override void Die()
    {
    }

    public override void Init(Vector3 pos)
    {
        _collected = false;
    }

    public override void Tick(float dt)
    {
    }

    protected override void OnCollider(Collider2D collision)
    {
        // _collected turns any further contact into a no-op until Init resets it when the pool
        // reuses the coin.
        if (_collected)
        {
            return;
        }
        if (collision.CompareTag(Constant.TAG_PLAYER))
        {
            _collected = true;
            Singleton<Player>.Instance.CoinCollected();

            ObjectFactory.Spawn(Constant.OBJ_FX_COIN_COLLECTED, transform.position + 0.5f * Vector3.up, Quaternion.identity);

            Transform textTrans = ObjectFactory.Spawn(Constant.OBJ_TEXT_SPRITE, transform.position + 1.5f * Vector3.up, Quaternion.identity);
            textTrans.GetComponent<TextSprite>().SetText("+" + Singleton<DataManager>.Instance.gameVariables.scorePerCoin);

            this.PostEvent(EventID.OnPlusCoin);

            ObjectFactory.Despawn(transform);
        }
    }

    protected override void OnReceiveDamage(float damage)
    {
    }
}
