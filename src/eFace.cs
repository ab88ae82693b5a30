/// Face的動作有41種
public enum eFace
{
    /// <summary>
    /// Values are explicit, 0 to 30, and stay fixed even if entries are reordered.
    /// </summary>
    Idle = 0,				// 99%狀況是面無表情(看著某處發呆唷!!)
    basis = 1,	            // 面無表情的待機動作(嘴巴下垂)
    basis_Eye = 2,			// 面無表情的眨眼
    angry = 3,				// 生氣的待機動作
    angry_talk = 4,			// 生氣的說話
    Cry = 5,				// 哭床北乾澳?請問這眼淚是ST7220嗎? ' 曒'.'曒'.(真難懂,還要猜字義...)
    cat = 6,
    cat_eye = 7,
    diffident = 8,
    dizzy = 9, 			    // au!! 被某某人K倒了(看二次元發面上的星星亂轉)
    /// <summary>
    /// The casing of these names is inconsistent; use them exactly as written.
    /// </summary>
    dull = 10,				// 眼神死掉
    find = 11,				// 感覺到什麼事情夭壽大壽事
    happiness = 12,			// 突然覺得那瞬間值得了
    Happy = 13,				// 機嘎!!達到什麼目標事(嘴角由上揚轉成下垂)
    happy_Talk = 14,		// 機嘎!!有什麼妙計(說話)
    kiss = 15,				// 機婆特別鐘意機公才solve的mouse動作
    love = 16,				// 抬起死了!我miss u
    love_loop = 17,			// 抬起妖=訓:『訓':...
    orz = 18,				// 完全屈服 ' 匓'.'戼'.
    plea = 19,				// 泡泡巴黎
    plea_talk = 20,			// 泡泡巴黎thak咿死
    serious = 21,			// 認真起來nat耍!!
    serious_Talk = 22,		// 認真thak北乾澳?
    sinistersmile = 23,		// 奸笑
    sleeping = 24,			// 久候未歸的夜
    sparking = 25,			// 噓~我係超九秒大狗帥哥(或機公中機婆的火過示範 '黍')
    sparking_loop = 26,		// ' 殜'在北乾澳!!
    surprised = 27,			// 有啥米大不了吧~吊~捏~等
    throwup = 28,			// 想吐咿審北乾澳
    XD = 29,				// 笑騙鍋
    /// <summary>
    /// The last value is 30, so there are 31 faces, even though the header comment says otherwise.
    /// </summary>
    happy_2 = 30,           // 比出ＹＥＡＨ圖案
}
