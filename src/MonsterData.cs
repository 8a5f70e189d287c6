/*
 * Builds monster stat records from a fixed table keyed by monster number. When the component wakes
 * it finds the scene object named DataStorage and keeps its DataStorage component, which
 * GetMonsterData later asks for display names. GetMonsterData creates a fresh
 * StrongestGuildClass.Monster on each call, fills its number, name, hp, atk, def, spd and exp from
 * the matching switch case, and returns it. Case numbers ending in zero from 10 to 230 take their
 * name from GetBossName with the number divided by ten, and every other listed number takes it
 * from GetMonsterName with the number itself. Numbers with no case come back with only what the
 * Monster constructor set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterData : MonoBehaviour
{
    /// <summary>
    /// Set once in Awake and read by every case of GetMonsterData to fetch names. Until Awake has
    /// run it is null, so a call made before then throws at the first name lookup.
    /// </summary>
    private DataStorage DataSto;
    void Awake(){
        // GameObject.Find matches an active object by the exact name DataStorage; if none is found
        // it returns null and this line throws, so that object must be active in the scene before
        // this component wakes.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
    }

    /// <summary>
    /// Builds the record for one monster number by exact match on the switch below. A new Monster
    /// is made on each call, so a caller can change hp or any other field of the result without
    /// touching the table or another caller's copy. There is no range check or clamping: any number
    /// without a case, such as 15 or 235, skips the switch entirely and makes no name lookup.
    /// </summary>
    public StrongestGuildClass.Monster GetMonsterData(int monNo){
        // Made before the switch so that an unmatched number still returns an object rather than
        // null.
        StrongestGuildClass.Monster monster = new StrongestGuildClass.Monster();

        // Cases come in groups of ten. The case ending in zero is named with GetBossName and the
        // cases after it with GetMonsterName; groups 10 and 20 hold two further cases, 30 to 130
        // hold three, 140 to 230 hold four, and 500 and 510 stand alone. Every case assigns the
        // same seven fields, so a new case needs all seven too, or the missing field keeps its
        // constructor value.
        switch(monNo){
            // The GetBossName index is monNo divided by ten in every such case: 10 gives 1 here
            // and 230 gives 23 at the end. Changing a case number without changing its index would
            // pair stats from one group with the name of another.
            case 10:
                // monNo is stored first in every case. The GetMonsterName cases depend on that
                // order because they read monster.monNo rather than the parameter; the GetBossName
                // cases do not read it.
                monster.monNo = monNo;
                // Passes 1 rather than monNo, so the two name lookups use separate numbering:
                // GetBossName(1) here, GetMonsterName(11) in the next case.
                monster.name = DataSto.GetBossName(1);
                monster.hp = 250;
                monster.atk = 55;
                monster.def = 28;
                monster.spd = 60;
                // exp 60 here against 1 and 2 for cases 11 and 12, so this case yields 30 times
                // the larger of its neighbours.
                monster.exp = 60;
                break;
            case 11:
                monster.monNo = monNo;
                // Reads the field assigned on the line above. Swapping these two lines would pass
                // the constructor's monNo value instead of 11.
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 10;
                monster.atk = 10;
                monster.def = 6;
                monster.spd = 8;
                monster.exp = 1;
                break;
            // Case 12 has more hp, atk and def than 11 but less spd, 6 against 8, and exp 2
            // against 11's 1.
            case 12:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 16;
                monster.atk = 15;
                monster.def = 10;
                monster.spd = 6;
                monster.exp = 2;
                break;


            // Second GetBossName case, index 2. The gap to its own group widens: hp 500 against 55
            // and 75, exp 260 against 3 and 5.
            case 20:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(2);
                monster.hp = 500;
                monster.atk = 140 ;
                monster.def = 80;
                monster.spd = 65;
                monster.exp = 260;
                break;
            // Group 20's ordinary cases have hp 55 and 75, several times the 10 and 16 of group
            // 10.
            case 21:
                monster.monNo = monNo;
                // Cases 21 and 22, like 11 and 12, differ in every stat; each value is a literal,
                // so editing one never shifts another.
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 55;
                monster.atk = 30;
                monster.def = 20;
                monster.spd = 35;
                monster.exp = 3;
                break;
            case 22:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 75;
                monster.atk = 45;
                monster.def = 30;
                monster.spd = 25;
                monster.exp = 5;
                break;

            // Index 3. First group with three GetMonsterName cases, 31 to 33, where hp climbs 90,
            // 110, 130 while spd drops 60, 55, 40.
            case 30:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(3);
                monster.hp = 1000;
                monster.atk = 230;
                monster.def = 200;
                monster.spd = 100;
                monster.exp = 600;
                break;
            // Across groups ordinary exp grows faster than hp: 31 gives 9 exp for 90 hp, while 131
            // gives 1075 for 720.
            case 31:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 90;
                monster.atk = 50;
                monster.def = 35;
                monster.spd = 60;
                monster.exp = 9;
                break;
            case 32:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 110;
                monster.atk = 60;
                monster.def = 48;
                monster.spd = 55;
                monster.exp = 12;
                break;
            case 33:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 130;
                monster.atk = 80;
                monster.def = 59;
                monster.spd = 40;
                monster.exp = 15;
                break;

            // Index 4. Cases 41 to 43 share hp 130 and differ only in atk, def, spd and exp, so a
            // change meant for one must be made in that case alone.
            case 40:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(4);
                monster.hp = 2000;
                monster.atk = 300;
                monster.def = 240;
                monster.spd = 220;
                monster.exp = 2000;
                break;
            // Case 43 trades atk and def for spd, 80 and 60 against 41's 100 and 70 with spd 120
            // against 90, yet gives more exp, 23 against 21.
            case 41:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 130;
                monster.atk = 100;
                monster.def = 70;
                monster.spd = 90;
                monster.exp = 21;
                break;
            case 42:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 130;
                monster.atk = 110;
                monster.def = 70;
                monster.spd = 80;
                monster.exp = 22;
                break;
            case 43:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 130;
                monster.atk = 80;
                monster.def = 60;
                monster.spd = 120;
                monster.exp = 23;
                break;

            // Index 5. hp 4200 is 21 times the largest hp in its group, case 53's 200.
            case 50:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(5);
                monster.hp = 4200;
                monster.atk = 440;
                monster.def = 380;
                monster.spd = 240;
                monster.exp = 5000;
                break;
            // Group 50's ordinary exp of 39, 44 and 47 is close to double group 40's 21 to 23.
            case 51:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 160;
                monster.atk = 130;
                monster.def = 100;
                monster.spd = 120;
                monster.exp = 39;
                break;
            case 52:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 180;
                monster.atk = 160;
                monster.def = 110;
                monster.spd = 110;
                monster.exp = 44;
                break;
            // Case 53 has the most hp and def in its group, 200 and 135, but the least spd, 100.
            case 53:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 200;
                monster.atk = 145;
                monster.def = 135;
                monster.spd = 100;
                monster.exp = 47;
                break;

            // Index 6, hp 6000 and exp 11000. Nothing derives these from the group number; every
            // stat is typed in directly, so scaling a whole group means editing each of its cases
            // by hand.
            case 60:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(6);
                monster.hp = 6000;
                monster.atk = 500;
                monster.def = 420;
                monster.spd = 280;
                monster.exp = 11000;
                break;
            // In group 60 exp rises 52, 73, 85 while hp rises by 20 per case, 220, 240, 260.
            case 61:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 220;
                monster.atk = 160;
                monster.def = 120;
                monster.spd = 130;
                monster.exp = 52;
                break;
            case 62:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 240;
                monster.atk = 180;
                monster.def = 140;
                monster.spd = 130;
                monster.exp = 73;
                break;
            case 63:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 260;
                monster.atk = 200;
                monster.def = 150;
                monster.spd = 140;
                monster.exp = 85;
                break;

            // Index 7. exp in this group is not ordered by number: 71 gives 94, 72 gives 89, 73
            // gives 97, so a higher number within a group does not always mean more exp.
            case 70:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(7);
                monster.hp = 9000;
                monster.atk = 650;
                monster.def = 480;
                monster.spd = 500;
                monster.exp = 27000;
                break;
            // Case 71 has the highest spd of its group, 200, and the lowest hp, 300.
            case 71:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 300;
                monster.atk = 200;
                monster.def = 170;
                monster.spd = 200;
                monster.exp = 94;
                break;
            case 72:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 330;
                monster.atk = 210;
                monster.def = 170;
                monster.spd = 180;
                monster.exp = 89;
                break;
            case 73:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 320;
                monster.atk = 230;
                monster.def = 160;
                monster.spd = 190;
                monster.exp = 97;
                break;

            // Index 8. exp 55000 is more than twice case 70's 27000.
            case 80:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(8);
                monster.hp = 12000;
                monster.atk = 800;
                monster.def = 560;
                monster.spd = 460;
                monster.exp = 55000;
                break;
            case 81:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 360;
                monster.atk = 230;
                monster.def = 200;
                monster.spd = 210;
                monster.exp = 132;
                break;
            case 82:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 340;
                monster.atk = 250;
                monster.def = 190;
                monster.spd = 200;
                monster.exp = 137;
                break;
            case 83:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 400;
                monster.atk = 280;
                monster.def = 200;
                monster.spd = 210;
                monster.exp = 162;
                break;

            // Index 9. spd 500 equals case 70's while case 80 has 460, so spd does not rise with
            // every GetBossName case.
            case 90:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(9);
                monster.hp = 15000;
                monster.atk = 900;
                monster.def = 700;
                monster.spd = 500;
                monster.exp = 126000;
                break;
            // Cases 91 to 93 keep def and spd within 220 to 240.
            case 91:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 460;
                monster.atk = 260;
                monster.def = 230;
                monster.spd = 230;
                monster.exp = 145;
                break;
            case 92:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 440;
                monster.atk = 280;
                monster.def = 220;
                monster.spd = 240;
                monster.exp = 170;
                break;
            case 93:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 480;
                monster.atk = 310;
                monster.def = 230;
                monster.spd = 230;
                monster.exp = 183;
                break;

            // Index 10. atk 600 is below case 90's 900 while def 750 is above its 700, so these
            // cases do not grow in every stat at once.
            case 100:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(10);
                monster.hp = 18000;
                monster.atk = 600;
                monster.def = 750;
                monster.spd = 360;
                monster.exp = 232000;
                break;
            // Case 101 is the fastest of its group at spd 300 yet gives the least exp, 237.
            case 101:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 500;
                monster.atk = 320;
                monster.def = 250;
                monster.spd = 300;
                monster.exp = 237;
                break;
            case 102:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 520;
                monster.atk = 340;
                monster.def = 250;
                monster.spd = 280;
                monster.exp = 253;
                break;
            case 103:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 550;
                monster.atk = 330;
                monster.def = 260;
                monster.spd = 290;
                monster.exp = 266;
                break;

            // Index 11. def falls to 400 from case 100's 750 while atk rises to 1000.
            case 110:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(11);
                monster.hp = 21000;
                monster.atk = 1000;
                monster.def = 400;
                monster.spd = 400;
                monster.exp = 430000;
                break;
            // Cases 111 to 113 differ only in hp, atk and exp; def and spd are 250 in all three.
            case 111:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 600;
                monster.atk = 390;
                monster.def = 250;
                monster.spd = 250;
                monster.exp = 410;
                break;
            case 112:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 640;
                monster.atk = 370;
                monster.def = 250;
                monster.spd = 250;
                monster.exp = 434;
                break;
            case 113:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 660;
                monster.atk = 400;
                monster.def = 250;
                monster.spd = 250;
                monster.exp = 484;
                break;

            // Index 12. Case 123 below has hp 900 against 600 and 660 for 121 and 122, with the
            // lowest spd of the three, 240.
            case 120:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(12);
                monster.hp = 24000;
                monster.atk = 1200;
                monster.def = 650;
                monster.spd = 460;
                monster.exp = 750000;
                break;
            // Cases 121 and 122 share spd 340; 122 adds 60 hp and 59 exp over 121.
            case 121:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 600;
                monster.atk = 400;
                monster.def = 330;
                monster.spd = 340;
                monster.exp = 536;
                break;
            case 122:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 660;
                monster.atk = 410;
                monster.def = 350;
                monster.spd = 340;
                monster.exp = 595;
                break;
            case 123:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 900;
                monster.atk = 420;
                monster.def = 330;
                monster.spd = 240;
                monster.exp = 874;
                break;

            // Index 13. Its ordinary cases give exp 1075, 1076 and 1078, nearly the same, while
            // this case gives 1050000.
            case 130:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(13);
                monster.hp = 27000;
                monster.atk = 1100;
                monster.def = 750;
                monster.spd = 400;
                monster.exp = 1050000;
                break;
            // Cases 131 to 133 all have hp 720.
            case 131:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 720;
                monster.atk = 450;
                monster.def = 370;
                monster.spd = 380;
                monster.exp = 1075;
                break;
            case 132:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 720;
                monster.atk = 460;
                monster.def = 360;
                monster.spd = 400;
                monster.exp = 1076;
                break;
            case 133:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 720;
                monster.atk = 480;
                monster.def = 380;
                monster.spd = 370;
                monster.exp = 1078;
                break;

            // Index 14. From here each group has four GetMonsterName cases, numbers ending in 1 to
            // 4.
            case 140:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(14);
                monster.hp = 30000;
                monster.atk = 1250;
                monster.def = 800;
                monster.spd = 700;
                monster.exp = 1430000;
                break;
            // From 141 to 144 hp rises 770, 780, 800, 830 and exp 1277, 1319, 1353, 1380, every
            // step in the same direction.
            case 141:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 770;
                monster.atk = 500;
                monster.def = 400;
                monster.spd = 440;
                monster.exp = 1277;
                break;
            case 142:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 780;
                monster.atk = 510;
                monster.def = 405;
                monster.spd = 430;
                monster.exp = 1319;
                break;
            case 143:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 800;
                monster.atk = 520;
                monster.def = 420;
                monster.spd = 410;
                monster.exp = 1353;
                break;
            case 144:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 830;
                monster.atk = 510;
                monster.def = 410;
                monster.spd = 420;
                monster.exp = 1380;
                break;

            // Index 15. Case 154 in this group has the lowest hp of the four, 800, but the highest
            // exp, 1986.
            case 150:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(15);
                monster.hp = 33000;
                monster.atk = 1600;
                monster.def = 1000;
                monster.spd = 700;
                monster.exp = 1850000;
                break;
            case 151:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 880;
                monster.atk = 530;
                monster.def = 400;
                monster.spd = 420;
                monster.exp = 1815;
                break;
            case 152:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 870;
                monster.atk = 540;
                monster.def = 420;
                monster.spd = 470;
                monster.exp = 1882;
                break;
            case 153:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 850;
                monster.atk = 560;
                monster.def = 460;
                monster.spd = 480;
                monster.exp = 1923;
                break;
            case 154:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 800;
                monster.atk = 580;
                monster.def = 480;
                monster.spd = 400;
                monster.exp = 1986;
                break;

            // Index 16, exp 2300000; case 164's 3131 is the largest exp in its group.
            case 160:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(16);
                monster.hp = 36000;
                monster.atk = 1600;
                monster.def = 1100;
                monster.spd = 750;
                monster.exp = 2300000;
                break;
            // Case 161 has the lowest hp, 900, and the highest spd, 500, of its group.
            case 161:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 900;
                monster.atk = 570;
                monster.def = 440;
                monster.spd = 500;
                monster.exp = 2897;
                break;
            case 162:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 930;
                monster.atk = 610;
                monster.def = 460;
                monster.spd = 490;
                monster.exp = 2988;
                break;
            case 163:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 940;
                monster.atk = 600;
                monster.def = 470;
                monster.spd = 490;
                monster.exp = 3041;
                break;
            case 164:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 970;
                monster.atk = 620;
                monster.def = 510;
                monster.spd = 480;
                monster.exp = 3131;
                break;

            // Index 17. def 1300 is above atk 1100 here, the reverse of case 160 with atk 1600 and
            // def 1100.
            case 170:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(17);
                monster.hp = 39000;
                monster.atk = 1100;
                monster.def = 1300;
                monster.spd = 700;
                monster.exp = 2780000;
                break;
            // Case 171's hp 830 is below the 900 to 970 of group 160, so hp does not always climb
            // from one group to the next.
            case 171:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 830;
                monster.atk = 600;
                monster.def = 500;
                monster.spd = 580;
                monster.exp = 4601;
                break;
            case 172:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 980;
                monster.atk = 660;
                monster.def = 520;
                monster.spd = 550;
                monster.exp = 4722;
                break;
            case 173:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1050;
                monster.atk = 680;
                monster.def = 520;
                monster.spd = 530;
                monster.exp = 4896;
                break;
            case 174:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1240;
                monster.atk = 700;
                monster.def = 540;
                monster.spd = 500;
                monster.exp = 5015;
                break;


            // Index 18. Within this group hp rises 1000, 1100, 1150, 1250 while spd falls 620,
            // 590, 580, 570.
            case 180:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(18);
                monster.hp = 42000;
                monster.atk = 1500;
                monster.def = 1300;
                monster.spd = 750;
                monster.exp = 3290000;
                break;
            case 181:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1000;
                monster.atk = 680;
                monster.def = 540;
                monster.spd = 620;
                monster.exp = 6736;
                break;
            case 182:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1100;
                monster.atk = 710;
                monster.def = 560;
                monster.spd = 590;
                monster.exp = 6827;
                break;
            case 183:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1150;
                monster.atk = 730;
                monster.def = 580;
                monster.spd = 580;
                monster.exp = 6998;
                break;
            case 184:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1250;
                monster.atk = 780;
                monster.def = 600;
                monster.spd = 570;
                monster.exp = 7087;
                break;


            // Index 19. spd 1000 is the first four-digit spd in the table.
            case 190:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(19);
                monster.hp = 45000;
                monster.atk = 1700;
                monster.def = 1400;
                monster.spd = 1000;
                monster.exp = 3830000;
                break;
            case 191:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1110;
                monster.atk = 760;
                monster.def = 620;
                monster.spd = 660;
                monster.exp = 9780;
                break;
            case 192:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1230;
                monster.atk = 800;
                monster.def = 640;
                monster.spd = 650;
                monster.exp = 10742;
                break;
            // Case 193 has the most hp in its group, 1500, but the lowest def, 560, and the lowest
            // spd, 550.
            case 193:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1500;
                monster.atk = 830;
                monster.def = 560;
                monster.spd = 550;
                monster.exp = 11504;
                break;
            case 194:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1320;
                monster.atk = 880;
                monster.def = 650;
                monster.spd = 640;
                monster.exp = 12157;
                break;

            // Index 20. Case 204 has hp 1630, the largest of its four, and also the largest exp,
            // 19189.
            case 200:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(20);
                monster.hp = 48000;
                monster.atk = 1700;
                monster.def = 1400;
                monster.spd = 950;
                monster.exp = 4400000;
                break;
            // Case 201's exp 16060 already exceeds every exp in group 190, whose largest is 12157.
            case 201:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1200;
                monster.atk = 840;
                monster.def = 630;
                monster.spd = 670;
                monster.exp = 16060;
                break;
            case 202:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1420;
                monster.atk = 860;
                monster.def = 670;
                monster.spd = 660;
                monster.exp = 17411;
                break;
            case 203:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1360;
                monster.atk = 900;
                monster.def = 660;
                monster.spd = 700;
                monster.exp = 18016;
                break;
            case 204:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1630;
                monster.atk = 980;
                monster.def = 700;
                monster.spd = 680;
                monster.exp = 19189;
                break;


            // Index 21. hp 52000 sits between case 200's 48000 and case 220's 55000.
            case 210:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(21);
                monster.hp = 52000;
                monster.atk = 1600;
                monster.def = 1400;
                monster.spd = 1000;
                monster.exp = 5555555;
                break;
            // Group 210's ordinary exp values, 25526 to 25855, lie within 329 of each other.
            case 211:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1600;
                monster.atk = 930;
                monster.def = 740;
                monster.spd = 750;
                monster.exp = 25526;
                break;
            case 212:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1540;
                monster.atk = 960;
                monster.def = 730;
                monster.spd = 730;
                monster.exp = 25609;
                break;
            case 213:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1580;
                monster.atk = 980;
                monster.def = 710;
                monster.spd = 710;
                monster.exp = 25773;
                break;
            case 214:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1440;
                monster.atk = 1010;
                monster.def = 720;
                monster.spd = 700;
                monster.exp = 25855;
                break;

            // Index 22. spd 1300 here against 760 to 790 in cases 221 to 224.
            case 220:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(22);
                monster.hp = 55000;
                monster.atk = 1800;
                monster.def = 1600;
                monster.spd = 1300;
                monster.exp = 7777777;
                break;
            // In cases 221 to 224 hp and atk rise step by step while def and spd each fall by 10
            // per case.
            case 221:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1630;
                monster.atk = 1030;
                monster.def = 800;
                monster.spd = 790;
                monster.exp = 40868;
                break;
            case 222:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1670;
                monster.atk = 1050;
                monster.def = 790;
                monster.spd = 780;
                monster.exp = 41048;
                break;
            case 223:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1710;
                monster.atk = 1080;
                monster.def = 780;
                monster.spd = 770;
                monster.exp = 41209;
                break;
            case 224:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 1750;
                monster.atk = 1100;
                monster.def = 770;
                monster.spd = 760;
                monster.exp = 41350;
                break;

            // Index 23, the last GetBossName case. It holds the largest hp, 66666, and the largest
            // exp, 9999999, of any case in the table.
            case 230:
                monster.monNo = monNo;
                monster.name = DataSto.GetBossName(23);
                monster.hp = 66666;
                monster.atk = 2200;
                monster.def = 2000;
                monster.spd = 1600;
                monster.exp = 9999999;
                break;
            case 231:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 2020;
                monster.atk = 1320;
                monster.def = 900;
                monster.spd = 910;
                monster.exp = 65664;
                break;
            case 232:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 2040;
                monster.atk = 1260;
                monster.def = 960;
                monster.spd = 920;
                // 232 gives slightly less exp than 231, 65593 against 65664, and 234 less than
                // 233, 65877 against 65899, so exp order does not follow number order here either.
                monster.exp = 65593;
                break;
            case 233:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 2050;
                monster.atk = 1250;
                monster.def = 970;
                monster.spd = 930;
                monster.exp = 65899;
                break;
            case 234:
                monster.monNo = monNo;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 2030;
                monster.atk = 1300;
                monster.def = 940;
                monster.spd = 900;
                monster.exp = 65877;
                break;


            // 500 and 510 sit outside the groups of ten and are named through GetMonsterName with
            // their own number. exp is assigned before name here; any order works as long as monNo
            // is set before the name lookup.
            case 500:
                monster.monNo = monNo;
                monster.exp = 1;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 100;
                monster.atk = 56;
                monster.def = 48;
                monster.spd = 50;
                break;

            // exp 100 with hp 180, against case 500's exp 1 with hp 100.
            case 510:
                monster.monNo = monNo;
                monster.exp = 100;
                monster.name = DataSto.GetMonsterName(monster.monNo);
                monster.hp = 180;
                monster.atk = 54;
                monster.def = 50;
                monster.spd = 36;
                break;
        }

        // Any monNo without a case, such as 0, 15 or a negative number, arrives here untouched by
        // the switch and with no name lookup made; nothing marks the miss, so the result looks
        // like any Monster with constructor values.
        return monster;
    }
    

    

}
