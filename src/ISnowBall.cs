/*
 * Base behaviour for thrown balls. It holds the thrower (MCha) and the item type (Mtype). Atk runs
 * BeforeAtk, tags the thrower with the ball type, calls MCha.AtkOk on the targets, and then
 * AfterAtk, which releases the ball. Releasing strips the Rigidbody and the ball component,
 * destroys any child CurveTool, and returns the object to the pool. A repeating position check
 * also releases a ball that has stopped moving.
 */
using Data;
using UnityEngine;
using UnityTools.Base;

public class ISnowBall : MonoBehaviour
{
    public ICharacter MCha;
    //道具类型
    public EquipType Mtype;

    Vector3 checkPos;
    float checkTime = 0.2f;


    Player player
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.characterMng.GetPlayer() as Player;
        }
    }

    protected virtual void Awake()
    {
        // Starts after 2 s and repeats every 0.2 s; destroying this component in OnRelease stops
        // the repeats.
        InvokeRepeating("CheckPos", 2f, checkTime);
    }

    public virtual void Atk(params ICharacter[] otherChas)
    {
        BeforeAtk();

        // The ball type is set before AtkOk so the thrower knows which item made the hit.
        MCha.AttackerBallType = Mtype;
        MCha.AtkOk(otherChas);

        AfterAtk();
    }

    protected virtual void BeforeAtk()
    {
    }
    protected virtual void AfterAtk()
    {
        OnRelease();
    }

    protected virtual void OnRelease()
    {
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

    /// <summary>
    /// No System namespace is imported here, so Object means UnityEngine.Object.
    /// </summary>
    public virtual void RemoveComponent<T>()where T :Object
    {
        T temp = GetComponent<T>();

        if (temp != null)
        {
            Destroy(temp);
        }

    }

    protected virtual void PlayEffect()
    {

        GameObject temp = null;

        // Enemy throwers use an effect keyed by their role ID, and the player uses one keyed by
        // the currently equipped item ID.
        if (MCha.RoleModel.RoleType != RoleType.Player)
        {

            temp = PoolTool.Instance.Spawn("Prefabs/Effect/SnowBallEff/", "EnemyBallEff" + MCha.RoleModel.ID);

        }else
        {
            
            temp = PoolTool.Instance.Spawn("Prefabs/Effect/SnowBallEff/", "SnowBallEff" + player.currEquip.EpuipId);
        }
        
        if(temp == null)
        {
            return;
        }

        var particle = temp.GetComponentInChildren<ParticleSystem>();

        if (particle != null)
        {
            // The effect is placed at the ball's position, shifted 1 unit back on z.
            temp.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1f);
            particle.Play();

            // The effect returns to the pool after 3 s.
            TimerTool.Instance.Invoke(3f, () =>
            {
                PoolTool.Instance.UnSpawn(temp.gameObject);
            }, false);
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {

    }

    protected virtual void CheckPos()
    {
        // checkPos starts at the origin; otherwise, a ball that moved 0.05 units in the last 0.2 s
        // counts as stuck and is released.
        if (Vector3.Distance(checkPos, transform.position) <= 0.1f)
        {
            OnRelease();
        }
        else
        {
            checkPos = transform.position;
        }
    }

}
