/*
 * Team status values run from Unknown at 0, through NoTeam, NoMatch, MatchOrigin and WaitforMatch,
 * to Matching at 5.
 */
namespace SNSHelper.Kaixin001.Entity.Parking
{
    public enum EnumTeamStatus
    {
        Unknown = 0,
        NoTeam,// 等待创建车队
        NoMatch,// 等待比赛
        MatchOrigin,// 无需比赛
        WaitforMatch,// 等待操作
        Matching,// 正在比赛中
    }
}
