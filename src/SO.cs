/*
 * Holds a serializable per-language settings record, plus the Play Games ids the game uses as
 * string constants.
 */
using UnityEngine;

#region 국가별 설정 타입
//국가별 설정 타입
[System.Serializable]
public struct Country
{
    public SystemLanguage CountryLanguage;  //시스템 언어
    public Object TXTFile;                  //설정 파일
    /// <summary>
    /// ImageList is a reference-type list inside a struct, so copies of a Country share the same
    /// list instance.
    /// </summary>
    public System.Collections.Generic.List<ImageWord> ImageList;//내가 만든 타입
}
#endregion

/// <summary>
/// These are const, so their values are copied into each place that uses them; changing one
/// requires rebuilding all the code that references it.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard = "LEADERBOARD_ID_PLACEHOLDER";
    public const string achievement_score_500 = "ACHIEVEMENT_SCORE_500_ID_PLACEHOLDER";
    public const string achievement_score_1000 = "ACHIEVEMENT_SCORE_1000_ID_PLACEHOLDER";
    public const string achievement_score_2000 = "ACHIEVEMENT_SCORE_2000_ID_PLACEHOLDER";
    public const string achievement_score_3000 = "ACHIEVEMENT_SCORE_3000_ID_PLACEHOLDER";
    public const string achievement_level_10 = "ACHIEVEMENT_LEVEL_10_ID_PLACEHOLDER";
    public const string achievement_level_15 = "ACHIEVEMENT_LEVEL_15_ID_PLACEHOLDER";
    public const string achievement_luckycoin_50 = "ACHIEVEMENT_LUCKYCOIN_50_ID_PLACEHOLDER";
    public const string achievement_ball_1000 = "ACHIEVEMENT_BALL_1000_ID_PLACEHOLDER";
}
