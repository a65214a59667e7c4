/*
 * A public-field record of one player's bitter-game counts, ranks, stamina, level and status.
 * Numbers start at 0 and strings start empty, so an unfilled record reads as zero, not as unknown.
 */
namespace SNSHelper.Kaixin001.Entity.Bitter
{
    public class BiterStaInfo
    {
        public int Id;
        public int Ryzs = 0;// 人憎数量
        public int Ryzsph = 0;// 人憎排名
        public int Bzxz = 0;// 被憎下载数量
        public int Bzxzph = 0;// 被憎下载排名

        public int Tili = 0;// 体力
        public int Level = 0;// 级别
        public int NextLevelNeed = 0;// 转向下一级别需要人憎
        public string Email = string.Empty;// 邮箱，接口获得部分属性，无用
        public string Name = "";// 名称

        public string Status = string.Empty;// 状态
    }
}
