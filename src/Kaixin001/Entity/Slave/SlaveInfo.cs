/*
 * One friend in the friend-trading game, as SlaveHelper reads it from the game pages: name, id and
 * sex as shown, the money figures, whether the owner sent it to work, and when it was bought.
 * Numbers start at -1 until read.
 */
using System;

namespace SNSHelper.Kaixin001.Entity.Slave
{
    public class SlaveInfo
    {
        public string Name;// 名称
        public string Id;// UID
        public string Sex;// 性别（他/她）
        public int Price = -1;// 身价
        public int CashCount = -1;// 总资产
        public int Cash = -1;// 现金
        public int SlaveNum = -1;// 奴隶数
        public int HistoryNum = -1;// 被买卖次数
        public bool isWorking = false;// 是否被主人派去打工
        public DateTime BuyDate = DateTime.MinValue;// 买入时间
    }
}
