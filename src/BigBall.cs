/*
 * The player's snowball ignores hits on the player and on other snowballs. An enemy hit plays the
 * effect and applies damage, and any other hit plays the effect and releases the ball.
 */
using UnityEngine;

/// <summary>
/// 玩家的大雪球: 打中敌人造成伤害, 碰到其它物体回收
/// </summary>
public class BigBall : ISnowBall
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("SnowBall"))
        {
            return;
        }
        PlayEffect();
        if (other.CompareTag("Enemy"))
        {
            Atk(other.GetComponent<ICharacter>());
        }
        else
        {
            OnRelease();
        }
    }
}
