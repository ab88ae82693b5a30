/// <summary>
/// 用戶端定義的東西
/// </summary>
public enum eDefineKind
{
    /// <summary>
    /// Values count up from 0 in declaration order. The names mix the Puzle_ and Puzzle_ spellings,
    /// so match them exactly.
    /// </summary>
    Puzle_IOS,
    Puzle_IOS_HK,
    Puzle_IOS_HKFinal,
    Puzle_IOS_TW,
    Puzle_IOS_TWFinal,
    Puzle_IOS_SC,
    Puzle_Android,
    Puzle_Android_HKMyCard,
    Puzle_Android_HKMyCardFull,
    Puzle_Android_HKGoogle,
    Puzle_Android_TWMyCard,
    /// <summary>
    /// This is the first of the Puzzle_ spellings and has the value 11, so inserting an entry above
    /// it shifts every later value.
    /// </summary>
    Puzzle_Android_TWGooglePlay,
    Puzle_Android_SC,
    Puzle_IOS_Debug,
    Puzle_Android_Debug,
    Puzle_Android_TWMyCardEast,
    Puzle_Android_TWMyCardSmall,
    Puzzle_Android_TWGooglePlayFull,
    Puzle_Android_TWMyCardEastFull,
    Puzle_Android_HKGoogleFull,
    Puzzle_Android_TWPlay168,
    Puzzle_IOS_Singapo,
    Puzzle_Android_SingapoGoogle,
    Puzzle_Android_SingapoMycard,
    Puzzle_IOS_SC91,
    Puzzle_Android_SCUC,
    Puzzle_Android_SC360,
    Puzzle_IOS_SCAppHelper,
    Puzzle_Android_SCLocalApk,
    Puzzle_Android_SC91,
    Puzzle_IOS_Ma,
    Puzzle_Android_Ma,
    Puzzle_IOS_Tai,
    Puzzle_Android_Tai,
    Puzzle_Android_SingapoDebug,
    Puzzle_IOS_SingapoDebug,
    Puzzle_IOS_Korea,
    Puzzle_Android_KoreaGoogle,
    Puzzle_Android_Korealocal,
    Puzzle_Android_Korealocal2,
    Puzzle_Android_KoreaDebug,
    Puzzle_IOS_Indonesia,
    Puzzle_Android_IndonesiaGoogle,
    Puzzle_Android_Indonesialocal,
    Puzzle_Android_IndonesiaDebug,
    Puzzle_Android_TaiDebug,
    /// <summary>
    /// TotalKind is 46, the number of kinds declared above it, so it can serve as a count.
    /// </summary>
    TotalKind,
}
