/// <summary>
/// 有拼图的活动：家族勋章、竞技大赛、跨服战
/// </summary>
public enum JigsawActivityType
{
    GangMedal,
    Tournament,
    CrossWar,
}
