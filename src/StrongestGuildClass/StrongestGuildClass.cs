/*
 * Holds serializable data classes for guild members and monsters. Their public fields let
 * JsonUtility turn them into JSON and back, as the rebirth shop does when it loads and saves a
 * member under a per-ID key.
 */
using UnityEngine;

namespace StrongestGuildClass
{
////////////////////////////////////
// メンバー情報
////////////////////////////////////
    [System.Serializable]
    public class MemberData
    {
        public int charaNo;     // メンバーNo
        public int level;       // メンバーLv
        public int exp;         // メンバー経験値
        public int rank;        // メンバーレアリティ
        public string name;     // メンバー名
        public int job;         // メンバー職業
        /// <summary>
        /// In the rebirth shop, a skill value of 1 to 4 gives a display bonus to HP, ATK, DEF or
        /// SPD respectively, and the matching sLv divided by 100 is the bonus fraction.
        /// </summary>
        public int skill1;      // スキル１
        public int skill2;      // スキル２
        public int skill3;      // スキル３
        public int sLv1;        // スキル１Lv
        public int sLv2;        // スキル２Lv
        public int sLv3;        // スキル３Lv
        /// <summary>
        /// Shown in the shop as Lv followed by this number; both equipment levels start at 1.
        /// </summary>
        public int weapon;      // 武器
        public int armor;       // 防具
        public int hp;          // ＨＰ
        public int atk;         // 攻撃力
        public int def;         // 防御力
        public int spd;         // 速度
        /// <summary>
        /// Each rebirth raises this by one, and the stat ratio applied at the next rebirth grows
        /// with it: 10% at 0, up to 100% from 9.
        /// </summary>
        public int tensei;      // 転生回数

        public MemberData()     // コンストラクタ
        {
            charaNo = 0;
            level = 1;
            exp = 8;
            name = string.Empty;
            rank = 0;
            job = 0;
            skill1 = 0;
            skill2 = 0;
            skill3 = 0;
            sLv1 = 0;
            sLv2 = 0;
            sLv3 = 0;
            weapon = 1;
            armor = 1;
            hp = 0;
            atk = 0;
            def = 0;
            spd = 0;
            tensei = 0;
        }
    }

////////////////////////////////////
// モンスター情報
////////////////////////////////////
    [System.Serializable]
    public class Monster
    {
        /// <summary>
        /// The constructor zeroes every number and sets the name to an empty string.
        /// </summary>
        public int monNo;       // モンスターNo
        public int exp;         // モンスター経験値
        public string name;     // モンスター名
        public int hp;          // ＨＰ
        public int atk;         // 攻撃力
        public int def;         // 防御力
        public int spd;         // 速度

        public Monster()     // コンストラクタ
        {
            monNo   = 0;
            exp     = 0;
            name    = string.Empty;
            hp      = 0;
            atk     = 0;
            def     = 0;
            spd     = 0;
        }
    }
}
