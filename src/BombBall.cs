/*
 * Snowball that damages every enemy in an area instead of a single target. On any trigger it
 * collects colliders within 10 units of a point 1.5 below the ball. If any of them is tagged
 * AirBox, the ball is returned to the pool with no attack. Otherwise all Enemy-tagged characters
 * found are hit at once through the base Atk, whose AfterAtk releases the ball. A child model
 * named "ball" spins about a random axis every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BombBall : ISnowBall
{

    Transform modelBall;
    float vecX;
    float vecY;
    float vecZ;
    float speed = 1000f;

    protected override void Awake()
    {
        base.Awake();

        modelBall = transform.Find("ball");

        // Each component is drawn from -90 to 90, and only the resulting direction matters once it
        // is assigned to forward.
        vecX = Random.Range(-90.0f, 90.0f);
        vecY = Random.Range(-90.0f, 90.0f);
        vecZ = Random.Range(-90.0f, 90.0f);

        modelBall.forward = new Vector3(vecX, vecY, vecZ);
    }

    protected override void AfterAtk()
    {
        base.AfterAtk();
    }

    protected override void PlayEffect()
    {
        base.PlayEffect();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        Vector3 pos = transform.position;
        Vector3 temp = new Vector3(pos.x, pos.y - 1.5f, pos.z);

        // Centring the sphere 1.5 below the ball lets the blast reach characters standing on the
        // ground under it.
        Collider[] list = Physics.OverlapSphere(temp, 10f);

        List<ICharacter> listChas = new List<ICharacter>();

        listChas.Clear();

        foreach (var item in list)
        {
            // This returns from inside the loop, so enemies already collected are dropped and no
            // effect plays.
            if (item.tag == "AirBox")
            {
                OnRelease();
                return;
            }

            if (item.tag == "Enemy")
            {
                listChas.Add(item.GetComponent<ICharacter>());
            }
        }

        // Touching the Player plays no effect, which keeps a ball that overlaps its thrower quiet.
        if (!other.CompareTag("Player"))
        {
            PlayEffect();
        }

        if (listChas.Count > 0)
        {
            Atk(listChas.ToArray());
        }
        else
        {
            // With no enemies in range, a ball that only touched the Player keeps flying instead
            // of being released.
            if (!other.CompareTag("Player"))
            {
                OnRelease();
            }
        }
    }

    protected override void OnRelease()
    {
        // GetComponent<ISnowBall> finds the first component derived from ISnowBall, which includes
        // this one; Destroy takes effect at the end of the frame, so UnSpawn below still runs.
        RemoveComponent<Rigidbody>();
        RemoveComponent<ISnowBall>();
        //移除自己的所有组件
        CurveTool temp = gameObject.transform.GetComponentInChildren<CurveTool>();

        if (temp != null)
        {
            Destroy(temp.gameObject);
        }

        PoolTool.Instance.UnSpawn(gameObject);
    }

    private void Update()
    {
        if (modelBall != null)
        {
            // At 0.02 s per frame, the unit forward vector becomes an Euler-angle step of length
            // 20 degrees.
            modelBall.Rotate(modelBall.forward * speed * Time.deltaTime);
        }
    }

    protected override void BeforeAtk()
    {
        base.BeforeAtk();
    }

    public override void Atk(params ICharacter[] otherChas)
    {
        base.Atk(otherChas);
    }
}
