/*
 * Draws n distinct numbers from 1 to total in random order with a partial Fisher–Yates shuffle,
 * moving the last unused pool entry into each picked slot; n must not exceed total.
 */
using UnityEngine;
using UnityTools.Base;

public class RandomTool : UnityInstanceBase<RandomTool>
{
    protected override void Awake()
    {
        base.Awake();
    }


  public   int[] GetRandomSequence(int total, int n)
    {
        int[] pool = new int[total];
        int[] r = new int[n];
        for (int i = 0; i < total; i++) //pool序列 为 1到total的连续整数
            pool[i] = 1 + i;

        int pointer = total - 1;
        for (int i = 0; i < n; i++) //迭代n次
        {
            int k = Random.Range(0,  pointer + 1); //在pool前pointer+1个数中随机抽一个数出来
            r[i] = pool[k];
            pool[k] = pool[pointer];
            pointer -= 1;
        }
        return r;
    }
}
