/// <summary>
/// 声音名字：值是 AudioManager.AudioCp 的下标，与其它界面直接写数字时同一用途的下标相同。
/// </summary>
public enum AudioName
{
    /// <summary>
    /// 点击（切换界面的按钮）
    /// </summary>
    Click = 0,
    /// <summary>
    /// 关闭
    /// </summary>
    Close = 1,
    /// <summary>
    /// 背景音乐
    /// </summary>
    BackGround = 4,
    /// <summary>
    /// 点击（打开弹窗的按钮）
    /// </summary>
    Click1 = 5,
    /// <summary>
    /// 购买得到金币
    /// </summary>
    GetGold = 6,
    /// <summary>
    /// 扭蛋停在一个数字上
    /// </summary>
    GoldReward_Win = 14,
    /// <summary>
    /// 扭蛋结束，金币出现
    /// </summary>
    GoldReward_GetGold = 15,
    /// <summary>
    /// 扭蛋滚动（循环），GoldReward 用 AudioManager.Stop(16) 停止
    /// </summary>
    GoldReward_Loop = 16,
}
