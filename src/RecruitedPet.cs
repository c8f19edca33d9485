/// <summary>
/// 招募到的灵宠（灵宠格子可按它显示）
/// </summary>
public class RecruitedPet
{
}
