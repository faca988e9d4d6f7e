/*
 * Abstract base for game objects with spawn, per-frame tick, death and damage hooks; each 2D
 * trigger entry is forwarded to the subclass's OnCollider.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
    public abstract void Init(Vector3 pos);
    public abstract void Tick(float dt);
    public abstract void Die();
    protected abstract void OnReceiveDamage(float damage);
    protected abstract void OnCollider(Collider2D collision);

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        OnCollider(collision);
    }
}
