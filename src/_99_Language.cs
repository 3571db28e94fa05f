/*
 * Holds display text as public string arrays: hero introductions, affix names, skill button names
 * and skill descriptions. The class has no methods, so callers do the lookup. Every array is laid
 * out in blocks of six strings per entry, so entry k starts at index 6k. Name arrays fill slots
 * 0–3 with Traditional Chinese, Simplified Chinese, English and Japanese. Description arrays fill
 * only the first one or two slots and leave the rest as "??".
 */
using UnityEngine.UI;
using UnityEngine;

public class _99_Language : MonoBehaviour {
    #region Introduction
    /// <summary>
    /// HideInInspector only hides these public fields in the editor. Unity still serializes them,
    /// so values already saved on a component in a scene or prefab win over edits to these
    /// initializers. Here there are five heroes: slot 0 holds the rich-text introduction and slots
    /// 1–5 hold "??".
    /// </summary>
    [HideInInspector]
    public string[] Introduction_Hero = { "<size=25>亞莉亞：</size>\n想成為偉大魔導而修行的新手魔法師，擅長控制自然元素攻擊敵人，雖然體質方面較柔弱，但其魔法傷害不可小覷！\n\n發動攻擊型技能時，需挑戰3題假名轉換測驗。\n\n中距離作戰優勢。",
        "??",
        "??",
        "??",
        "??",
        "??",
        "<size=25>萊諾：</size>\n貓族的首領繼承人，為了守護貓族，而開始鍛鍊自己，是位不論敵人多強大，永遠都會站在最前線的英勇戰士！\n\n發動攻擊型技能時，需挑戰3題讀音測驗。\n\n近距離作戰優勢。",
        "??",
        "??",
        "??",
        "??",
        "??",
        "<size=25>夏佐：</size>\n居住在森林的獵人，擁有靈敏的身手與毅力，耐心等待獵物露出破綻，並給予致命一擊！\n\n發動攻擊型技能時，需挑戰3題聽力測驗。\n\n遠距離作戰優勢。",
        "??",
        "??",
        "??",
        "??",
        "??",
        "<size=25>女王蜂：</size>\n<color=#DCFF60FF>購買「移除廣告」或「觀看影音廣告35次」可解鎖角色</color>\n蜂族之后，也是試煉森林三王女之一，負責守護森林的花草不受魔物破壞，喜歡的食物是蜂蜜，討厭維尼！\n\n發動攻擊型技能時，需挑戰3題行音測驗。\n近距離作戰優勢。",
        "??",
        "??",
        "??",
        "??",
        "??",
        "<size=25>舞雪姬：</size>\n<color=#DCFF60FF>購買「移除廣告」或「觀看影音廣告35次」可解鎖角色</color>\n傳說為山神的女兒，也是試煉森林三王女之一，幫助寒帶魔物製造寒冬環境，而受到魔物愛戴的天真女孩！\n\n發動攻擊型技能時，需挑戰3題相似字測驗。\n遠距離作戰優勢。",
        "??",
        "??",
        "??",
        "??",
        "??"};

    /// <summary>
    /// Seven affixes. Index 8 is "Greed", which is entry 1, slot 2.
    /// </summary>
    [HideInInspector]
    public string[] Affix_Name =
    { "傲慢的","傲慢的","Pride","傲慢な"
        ,"??","??"
        ,"貪婪的","贪婪的","Greed","强欲な"
        ,"??","??"
        ,"色慾的","色欲的","Lust","淫欲な"
        ,"??","??"
        ,"嫉妒的","嫉妒的","Envy","嫉妬な"
        ,"??","??"
        ,"暴食的","暴食的","Gluttony","暴食な"
        ,"??","??"
        ,"憤怒的","愤怒的","Wrath","愤怒な"
        ,"??","??"
        ,"怠惰的","懒惰的","Sloth","怠惰な"
        ,"??","??"};
#endregion
    #region Button
    /// <summary>
    /// Skill_1_Name to Skill_3_Name are indexed by hero. Entry h is the first, second or third
    /// skill of hero h, in the order of Introduction_Hero.
    /// </summary>
    [HideInInspector]
    public string[] Skill_1_Name =
    { "火球術","火球术","Fireball","火球"
        ,"??","??"
        ,"狂暴之心","狂暴之心","Violent","怒り"
        ,"??","??"
        ,"野性奔馳","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"
        ,"蜂后禁衛軍","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"
        ,"雪獸後援會","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"};

    [HideInInspector]
    public string[] Skill_2_Name =
    { "雷擊術","雷击术","LightningStrike","落雷"
        ,"??","??"
        ,"狂擊之劍","狂击之剑","MadHit","マッドヒット"
        ,"??","??"
        ,"猛毒箭矢","猛毒箭矢","ViolentArrow","暴力的な矢"
        ,"??","??"
        ,"莊嚴懲擊","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"
        ,"小心地滑","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"};

    [HideInInspector]
    public string[] Skill_3_Name =
    { "冰暴術","冰暴术","IceStorm","氷嵐"
        ,"??","??"
        ,"狂怒之焰","狂怒之焰","Furious","激怒"
        ,"??","??"
        ,"銳利箭雨","锐利箭雨","ArrowRain","矢の雨"
        ,"??","??"
        ,"蜂王蜜","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"
        ,"雪女魅惑","野性奔驰","Wild Mercedes","ワイルド・メルセデス"
        ,"??","??"};
#endregion
    #region Description
    /// <summary>
    /// One normal-attack entry per hero. Slot 0 is the effect text and slot 1 the
    /// movement-efficiency line.
    /// </summary>
    [HideInInspector]
    public string[] Skill_0_Description =
    { "【普通攻擊】\n對敵人造成傷害，並有機率使敵人沉默1回合。", "「移動效率」發動成功100%、失敗140%。", "??", "??","??","??"
        ,"【普通攻擊】\n對敵人造成傷害，並有機率使敵人破盾，防禦力減半。", "「移動效率」發動成功100%、失敗140%。", "??", "??","??","??"
        ,"【普通攻擊】\n對敵人造成傷害，並有機率發動獵食，恢復傷害量一半的生命值。", "「移動效率」發動成功100%、失敗140%", "??", "??","??","??"
        ,"【普通攻擊】\n對敵人造成傷害，雖然沒有附加效果，但移動效率極高。", "「移動效率」150%", "??", "??","??","??"
        ,"【普通攻擊】\n對敵人造成傷害，並有機率使敵人緩速，移動速度減半。", "「移動效率」發動成功100%、失敗140%。", "??", "??","??","??"};

    /// <summary>
    /// Skill_1_Description to Skill_5_Description each belong to one hero, first to fifth. Each
    /// holds that hero's three skills as entries 0–2, with the effect text in slot 0 and the
    /// enhancement and movement-efficiency line in slot 1.
    /// </summary>
    [HideInInspector]
    public string[] Skill_1_Description =
    { "【火球術】\n召喚火球對敵人造成3段大幅傷害，但發動後移動效率會降低許多。", "「增強」傷害會隨著角色的攻擊數值而提高。\n「移動效率」70%。", "??", "??", "??","??"
        ,"【雷擊術】\n引導閃電對敵人造成7段小幅傷害，並對敵人施加沉默狀態2至3回合。", "「增強」傷害會隨著角色的幸運數值而提高。\n「移動效率」90%。", "??", "??", "??","??"
        ,"【冰暴術】\n呼喚冰霜風暴對敵人造成傷害，並對敵人施加緩速狀態、行動條減半。", "「增強」傷害會隨著角色的敏捷數值而提高。\n「移動效率」85%。", "??", "??", "??","??"};

    [HideInInspector]
    public string[] Skill_2_Description =
    { "【狂暴之心】\n獲得「鬥志」與「破盾」狀態，並恢復4%生命，若身上有中毒則額外恢復2%生命。", "「增強」恢復量會隨著角色的防禦數值而提高。\n「移動效率」沒中毒120%，有中毒150%。", "??", "??","??","??"
        ,"【狂擊之劍】\n對敵人造成傷害，自己剩餘生命越低或敵人防禦越高，都會使傷害提升，且有機率使敵人暈眩，並強制移除敵人的「堅盾」狀態。", "「增強」傷害最低200%，最高1100%。\n「移動效率」敵人防高110%，防低90%。", "??", "??","??","??"
        ,"【狂怒之焰】\n發動時將敵方暴擊率加入自身，對敵人造成三次火焰攻擊，發動暴擊時，該段傷害提升。", "「增強」爆擊的傷害由2倍提升至3倍。\n「移動效率」80%，每暴擊一次加15%。", "??", "??","??","??"};

    /// <summary>
    /// Names and descriptions are therefore indexed the opposite way round. 猛毒箭矢 is Skill_2_Name
    /// index 12 (hero entry 2) but Skill_3_Description index 6 (skill entry 1).
    /// </summary>
    [HideInInspector]
    public string[] Skill_3_Description =
    { "【野性奔馳】\n獲得3回合加速狀態，幸運可額外延長回合，最高合計6回合。", "「增強」幸運數值每12點，可額外提升1回合。\n「移動效率」120%。", "??", "??","??","??"
        ,"【猛毒箭矢】\n使敵人陷入中毒，基礎2回合，角色的攻擊數值可額外延長回合，若暴擊則回合數加倍，最高合計10回合。", "「增強」攻擊數值每10點，可額外提升1回合。\n「移動效率」90%。", "??", "??","??","??"
        ,"【銳利箭雨】\n對敵人造成4次傷害，敏捷可額外增加1次傷害，最高合計6次。敵人剩餘生命越低，傷害越高。", "「增強」敏捷數值每18點，可額外增加1段傷害。\n「移動效率」敵人生命高90%、生命低100%。", "??", "??","??","??"};

    /// <summary>
    /// Entries 0–2 match index 18 of Skill_1_Name to Skill_3_Name.
    /// </summary>
    [HideInInspector]
    public string[] Skill_4_Description =
    { "【蜂后禁衛軍】\n呼喚禁衛軍團進行攻擊，造成6段小幅傷害，當敵人越近傷害越高。", "「增強」傷害會隨著敵人越近而增加。\n「移動效率」90%。", "??", "??", "??","??"
        ,"【莊嚴懲擊】\n本回合暴擊率增加30%，並召喚女王槍對敵人進行攻擊，發動暴擊時敵人會沉默2回合。", "「增強」傷害會隨著敵人越近而增加。\n「移動效率」90%。", "??", "??","??","??"
        ,"【蜂王蜜】\n恢復最大生命值8%的生命，女王蜂吃了蜂蜜會很開心。", "「移動效率」一般90%，開心180%。", "??", "??","??","??"};

    /// <summary>
    /// Entries 0–2 match index 24 of the three name arrays.
    /// </summary>
    [HideInInspector]
    public string[] Skill_5_Description =
    { "【雪獸後援會】\n投擲雪球在敵人附近引來小雪獸們爭搶，可對敵人造成5段傷害，<color=#76A159FF>施放技能時需消耗1個雪球</color>。", "「增強」敵人緩速時，傷害大增。\n「移動效率」90%。", "??", "??","??","??"
        ,"【小心地滑】\n潑灑水花攻擊敵人，造成3段傷害，並造成小幅擊退。", "「增強」傷害會隨著敵人敏捷越高而增加。\n「移動效率」80%。", "??", "??","??","??"
        ,"【雪女魅惑】\n賞給敵人一個吻，讓敵人鬆懈，並移除敵人身上所有的增益狀態。", "「移動效率」130%。", "??", "??","??","??"};
    #endregion
}
