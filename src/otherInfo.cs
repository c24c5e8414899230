/*
 * Looks up interface text by number in a static table of string pairs, with Chinese first and
 * English second, and chooses the column from Application.systemLanguage. Ids with no entry, such
 * as 13 to 22 and 26, fall through to the empty string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面文字，按 id 取，中文系统显示中文，其他语言显示英文；没有的 id 返回空字符串。
/// </summary>
public static class otherInfo
{
    /// <summary>
    /// Every entry holds exactly two strings, which getInfo reads at indexes 0 and 1.
    /// </summary>
    private static readonly Dictionary<int, string[]> infos = new Dictionary<int, string[]>
    {
        //提示（关卡界面、看视频界面标题）
        { 1, new[] { "提示", "Tips" } },
        //看视频界面
        { 2, new[] { "观看一段视频支持我们", "Watch a short video to support us" } },
        { 3, new[] { "也可以给游戏一个好评", "Or leave the game a review" } },
        { 4, new[] { "每种方式只能领取一次", "Each way can be used once" } },
        { 5, new[] { "观看视频", "Watch video" } },
        //好评按钮，也是说明第一页
        { 6, new[] { "给个好评", "Review the game" } },
        //说明界面
        { 7, new[] { "点击房间里的东西可以查看和拾取", "Tap things in the room to look at them and pick them up" } },
        { 8, new[] { "金币不足，请先获取金币", "Not enough gold: get some gold first" } },
        { 9, new[] { "选中物品栏里的物品，再点击要使用的地方", "Select an item in the bar, then tap where to use it" } },
        { 10, new[] { "解开谜题，找到出口", "Solve the puzzles and find the way out" } },
        { 11, new[] { "游戏说明", "How to play" } },
        //选择
        { 12, new[] { "请选择", "Choose one" } },
        //打赏界面
        { 23, new[] { "喜欢这个游戏的话，可以打赏开发者", "If you like the game, you can tip the developers" } },
        { 24, new[] { "打赏", "Tip us" } },
        { 25, new[] { "谢谢你的支持！", "Thank you for your support!" } },
        //提前解锁弹窗
        { 27, new[] { "是否提前解锁这一关？", "Unlock this level in advance?" } },
        //重置关卡弹窗
        { 28, new[] { "重置后这一关的进度会被清除，确定吗？", "Resetting clears this level's progress. Reset it?" } },
    };

    public static string getInfo(int id)
    {
        string[] info;
        if (!infos.TryGetValue(id, out info))
        {
            return string.Empty;
        }
        SystemLanguage language = Application.systemLanguage;
        // The three Chinese enum values cover the generic, simplified and traditional settings.
        // Any other language, Unknown included, gets English: getInfo(5) on French returns "Watch
        // video".
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
        {
            return info[0];
        }
        return info[1];
    }
}
