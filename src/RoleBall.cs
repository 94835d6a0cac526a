/*
 * Ball that targets the Player, shown at half scale with a spinning model. Any contact that is not
 * an Enemy plays a hit effect. Hitting the Player attacks it, and the base AfterAtk then releases
 * the ball. A Plane or any other object except Enemy or SnowBall releases it at once. It passes
 * through enemies and other balls.
 */
using DG.Tweening;
using UnityEngine;

public class RoleBall : ISnowBall
{

    Transform modelBall;
    float vecX;
    float vecY;
    float vecZ;
    float speed = 1000f;

    protected override void Awake()
    {
        base.Awake();

        // Halving the scale also halves the size of the trigger collider.
        transform.localScale = Vector3.one * .5f;

        modelBall = transform.Find("ball");

        vecX = Random.Range(-90.0f, 90.0f);
        vecY = Random.Range(-90.0f, 90.0f);
        vecZ = Random.Range(-90.0f, 90.0f);

        modelBall.forward = new Vector3(vecX, vecY, vecZ);

    }

    protected override void AfterAtk()
    {
        base.AfterAtk();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Enemy"))
        {
            PlayEffect();
        }

        if (other.CompareTag("Player"))
        {
            // The attack path releases the ball through the base AfterAtk, so no OnRelease is
            // needed here.
            Atk(other.GetComponent<Player>());
        }
        else if (other.CompareTag("Plane"))
        {
            OnRelease();
        }
        else if (!other.CompareTag("Enemy") && !other.CompareTag("SnowBall"))
        {
            OnRelease();
        }

    }

    private void Update()
    {
        if (modelBall != null)
        {
            modelBall.Rotate(modelBall.forward * speed * Time.deltaTime);
        }
    }
}
