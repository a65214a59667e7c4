/*
 * The account's own figures in the friend-trading game: its host (owner) and the money figures.
 * Numbers start at -1 until read.
 */
namespace SNSHelper.Kaixin001.Entity.Slave
{
    public class AccountInfo
    {
        public string HostName;// 主人名称
        public string HostID;// 主人UID
        public int Price = -1;// 身价
        public int CashCount = -1;// 总资产
        public int Cash = -1;// 现金
        public int SlaveNum = -1;// 奴隶数
    }
}
