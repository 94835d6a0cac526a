/*
 * Moves a given transform to a fixed end point along an arc. On each frame it faces the target,
 * tilts upward by up to 30 degrees in proportion to how much of the starting distance remains, and
 * steps forward. The loop stops once the transform is within 0.05 units of the end point, and this
 * helper object then destroys itself after 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurveTool : MonoBehaviour {


    static GameObject selfInstance;
    static CurveTool instance;

    float distanceToTarget;

    private bool move = true;

    float value01 = 30f;

    float value02 = 90f;


    public static CurveTool Instance
    {
        get
        {
            // Each access creates a new GameObject and overwrites the static fields, so AtkFrie
            // must be called on the object just returned, because StartShoot parents the static
            // selfInstance.
            selfInstance = new GameObject(typeof(CurveTool) + "(Instance)");
            instance = selfInstance.AddComponent<CurveTool>();
            return instance;
        }
    }

    public void AtkFrie(Transform selfTran, Vector3 endPos, float speed)
    {
        move = true;

        distanceToTarget = Vector3.Distance(selfTran.position, endPos);

        StartCoroutine(StartShoot(selfTran, endPos, speed));
    }

    IEnumerator StartShoot(Transform startTran, Vector3 endPos, float speed)
    {
        // As a child of the moving transform, this helper is destroyed along with it, which also
        // ends the coroutine; ISnowBall.OnRelease looks for it here.
        selfInstance.transform.SetParent(startTran);

        while (move)
        {
            Vector3 targetPos = endPos;

            if (startTran != null)
            {

                startTran.LookAt(targetPos);

                // Example: starting 20 away and now 10 away gives min(1, 0.5) × 30 = 15 degrees,
                // and the tilt shrinks toward 0 on arrival.
                float zhuanjiao = Mathf.Min(1, Vector3.Distance(startTran.position, targetPos) / distanceToTarget) * value01;

                startTran.rotation = startTran.rotation * Quaternion.Euler(Mathf.Clamp(-zhuanjiao, -value02, value02), 0, 0);

                float distance = Vector3.Distance(startTran.position, endPos);

                if (distance < 0.05f)
                {
                    move = false;
                }


                // Capping the step at the remaining distance keeps a fast transform from
                // overshooting the end point.
                startTran.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, distance));

            }

            yield return null;
        }
        Destroy(gameObject, 0.2f);
    }

}
