/// <summary>Group ids of panels opened by group; pop-ups share one group.</summary>
public enum DisplayLayers
{
    PopUp = 1
}

public enum AdsNames
{
    AdmobFullScreenStart
}

public enum QuestRewardTypes
{
    Crystals
}
