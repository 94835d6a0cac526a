/*
 * Singleton holding shared fields: play indices, map index (-1 until set), SDK flags, battle type
 * and store card.
 */
using Data;
using UnityEngine;

public class MediaTool : ClassInstanceBase<MediaTool> {

    public int PlayIndex;

    public int MainIndex;

    public int buildIndex = -1;//地图的索引

    public bool IsSDKMask;
    public string SDKUrl;

    public UrlModel UrlModel;//海外淘汰赛链接

    public int ID;
    public BattleType battleType;

    //bgm变量判断
    public bool bgmBool = true;

    //商店卡片信息
    public StoreCard StoreCard;
}
