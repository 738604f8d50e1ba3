/*
 * Holds the static roster of CPU opponents and turns the chosen opponent's weight tables and the
 * current rally into a shot style and a launch velocity for each return. AIInstance must run first
 * so that para refers to a roster entry, because StyleSelect reads its tables without a null
 * check. AIThink calls StyleSelect to weigh and roll one of seven styles, then AimPosition to turn
 * that style into a landing point on the far half, then Shot to solve the velocity that arcs there
 * over the net. The edge fields and AimSidechange are used by both the serve position and the
 * landing point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CPU's brain: the roster of opponents and, for each return, the choice of shot by
/// AIParameter's weight tables and the launch that lands it where that shot aims.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Order matters: StyleSelect uses each value as an index into aimPoint and into every
    /// weight-table row, so reordering or adding styles shifts all seven columns.
    /// </summary>
    public enum EnemyStyle
    {
        AimPlayer,      // プレイヤー狙い
        OppositeSide,   // プレイヤーがいないところを狙う
        CenterAim,      // 真ん中を狙う
        EdgeAim,        // 端を狙う
        Speed,          // 速い打球
        Lob,            // ロブ
        DropShot        // ドロップショット
    }

    // 世界ランキング順（最後が1位）、レベルは1から7へ上がる
    public static List<AIParameter> aiPara = new List<AIParameter>()
    {
        new AIParameter(0, 1, EnemyStyle.AimPlayer, 10, 1.15f, 0.7f, 0, 1, 1, 1, 1, 0, 0, "タイラー・ウィルソン", "Tyler Wilson", "100位", 15, AIParameter.Country.America, "100th"),
        new AIParameter(1, 1, EnemyStyle.CenterAim, 40, 1.25f, 0.7f, 0, 1, 2, 1, 1, 1, 1, "オリバー・テイラー", "Oliver Taylor", "99位", 15, AIParameter.Country.England, "99th"),
        new AIParameter(2, 1, EnemyStyle.AimPlayer, 35, 1.35f, 0.7f, 0, 1, 1, 1, 1, 0, 0, "アルノー・ヤンセンス", "Arnaud Janssens", "98位", 15, AIParameter.Country.Belgium, "98th"),
        new AIParameter(3, 1, EnemyStyle.OppositeSide, 15, 1.25f, 0.6f, 0, 1, 1, 1, 1, 1, 1, "リム・ジュンハオ", "Lim Jun Hao", "97位", 15, AIParameter.Country.Singapore, "97th"),
        new AIParameter(4, 1, EnemyStyle.CenterAim, 0, 1.15f, 0.6f, 0, 2, 1, 1, 1, 1, 1, "ガブリエル・オリベイラ", "Gabriel Oliveira", "96位", 15, AIParameter.Country.Brazil, "96th"),
        new AIParameter(5, 1, EnemyStyle.EdgeAim, 5, 1.25f, 0.65f, 0, 1, 1, 1, 2, 3, 3, "ダニヤル・セリコフ", "Daniyar Serikov", "95位", 15, AIParameter.Country.Kazakhstan, "95th"),
        new AIParameter(6, 1, EnemyStyle.Lob, 10, 1.35f, 0.6f, 0, 1, 2, 1, 2, 5, 5, "オレクサンドル・ボンダレンコ", "Oleksandr Bondarenko", "94位", 15, AIParameter.Country.Ukraine, "94th"),
        new AIParameter(7, 1, EnemyStyle.CenterAim, 5, 1.35f, 0.65f, 0, 2, 2, 1, 1, 3, 3, "エメカ・アデバヨ", "Emeka Adebayo", "93位", 15, AIParameter.Country.Nigeria, "93rd"),
        new AIParameter(8, 1, EnemyStyle.CenterAim, 15, 1.35f, 0.6f, 0, 2, 2, 2, 1, 3, 3, "アンドリー・コヴァレンコ", "Andriy Kovalenko", "92位", 15, AIParameter.Country.Ukraine, "92nd"),
        new AIParameter(9, 1, EnemyStyle.CenterAim, 0, 1.15f, 0.65f, 0, 2, 1, 2, 1, 5, 5, "マイケル・ジョンソン", "Michael Johnson", "91位", 15, AIParameter.Country.America, "91st"),
        new AIParameter(10, 1, EnemyStyle.CenterAim, 25, 1.15f, 0.6f, 0, 1, 2, 2, 2, 7, 7, "ティアゴ・サントス", "Tiago Santos", "90位", 15, AIParameter.Country.Portugal, "90th"),
        new AIParameter(11, 1, EnemyStyle.AimPlayer, 35, 1.35f, 0.65f, 0, 3, 1, 2, 3, 6, 6, "ハビエル・ロペス", "Javier Lopez", "89位", 15, AIParameter.Country.Spain, "89th"),
        new AIParameter(12, 1, EnemyStyle.OppositeSide, 35, 1.15f, 0.65f, 0, 3, 2, 3, 3, 4, 4, "ダニエル・グルーバー", "Daniel Gruber", "88位", 15, AIParameter.Country.Austria, "88th"),
        new AIParameter(13, 1, EnemyStyle.EdgeAim, 5, 1.35f, 0.6f, 0, 1, 1, 1, 3, 7, 7, "ラスムス・イェンセン", "Rasmus Jensen", "87位", 15, AIParameter.Country.Denmark, "87th"),
        new AIParameter(14, 1, EnemyStyle.OppositeSide, 35, 1.35f, 0.65f, 0, 2, 2, 1, 3, 7, 7, "アルバロ・マルティネス", "Alvaro Martinez", "86位", 15, AIParameter.Country.Spain, "86th"),
        new AIParameter(15, 2, EnemyStyle.AimPlayer, 40, 1.6f, 0.75f, 7, 3, 2, 3, 1, 4, 4, "ユセフ・マフムード", "Youssef Mahmoud", "85位", 20, AIParameter.Country.Egypt, "85th"),
        new AIParameter(16, 2, EnemyStyle.Speed, 15, 1.6f, 0.8f, 7, 2, 3, 1, 3, 9, 9, "ハリー・ブラウン", "Harry Brown", "84位", 20, AIParameter.Country.England, "84th"),
        new AIParameter(17, 2, EnemyStyle.Lob, 40, 1.5f, 0.85f, 7, 3, 3, 1, 2, 5, 5, "アルマン・ヌルラノフ", "Arman Nurlanov", "83位", 20, AIParameter.Country.Kazakhstan, "83rd"),
        new AIParameter(18, 2, EnemyStyle.AimPlayer, 10, 1.4f, 0.75f, 7, 3, 2, 2, 3, 7, 7, "ルイ・ルロワ", "Louis Leroy", "82位", 20, AIParameter.Country.France, "82nd"),
        new AIParameter(19, 2, EnemyStyle.EdgeAim, 5, 1.6f, 0.75f, 7, 2, 2, 2, 3, 5, 5, "フレデリク・ニールセン", "Frederik Nielsen", "81位", 20, AIParameter.Country.Denmark, "81st"),
        new AIParameter(20, 2, EnemyStyle.AimPlayer, 35, 1.5f, 0.85f, 10, 3, 2, 2, 3, 10, 10, "シュテファン・フーバー", "Stefan Huber", "80位", 20, AIParameter.Country.Austria, "80th"),
        new AIParameter(21, 2, EnemyStyle.Speed, 15, 1.6f, 0.85f, 7, 4, 4, 2, 3, 8, 8, "ルカ・マルタン", "Luca Martin", "79位", 20, AIParameter.Country.France, "79th"),
        new AIParameter(22, 2, EnemyStyle.EdgeAim, 35, 1.5f, 0.75f, 10, 2, 2, 3, 3, 11, 11, "アルジュン・シャルマ", "Arjun Sharma", "78位", 20, AIParameter.Country.India, "78th"),
        new AIParameter(23, 2, EnemyStyle.OppositeSide, 25, 1.4f, 0.8f, 7, 4, 2, 4, 3, 9, 9, "カン・ドヒョン", "Kang Do-hyun", "77位", 20, AIParameter.Country.SouthKorea, "77th"),
        new AIParameter(24, 2, EnemyStyle.Lob, 15, 1.4f, 0.85f, 7, 4, 3, 3, 3, 7, 7, "ペドロ・コスタ", "Pedro Costa", "76位", 20, AIParameter.Country.Portugal, "76th"),
        new AIParameter(25, 2, EnemyStyle.CenterAim, 0, 1.5f, 0.85f, 7, 3, 2, 3, 3, 10, 10, "林 家豪", "Lam Ka Ho", "75位", 20, AIParameter.Country.HongKong, "75th"),
        new AIParameter(26, 2, EnemyStyle.AimPlayer, 5, 1.4f, 0.75f, 7, 3, 2, 4, 3, 8, 8, "小林 湊", "Minato Kobayashi", "74位", 20, AIParameter.Country.Japan, "74th"),
        new AIParameter(27, 2, EnemyStyle.EdgeAim, 20, 1.5f, 0.75f, 10, 4, 3, 4, 2, 8, 8, "山本 悠斗", "Yuto Yamamoto", "73位", 20, AIParameter.Country.Japan, "73rd"),
        new AIParameter(28, 2, EnemyStyle.Lob, 10, 1.5f, 0.75f, 7, 4, 4, 4, 3, 13, 13, "ルーカス・シュミット", "Lukas Schmidt", "72位", 20, AIParameter.Country.Germany, "72nd"),
        new AIParameter(29, 2, EnemyStyle.AimPlayer, 20, 1.4f, 0.8f, 7, 3, 4, 4, 3, 9, 9, "ハンス・ミュラー", "Hans Muller", "71位", 20, AIParameter.Country.Germany, "71st"),
        new AIParameter(30, 3, EnemyStyle.Speed, 15, 1.65f, 0.9f, 14, 3, 3, 3, 3, 13, 13, "吉田 隼人", "Hayato Yoshida", "70位", 25, AIParameter.Country.Japan, "70th"),
        new AIParameter(31, 3, EnemyStyle.CenterAim, 35, 1.85f, 1.0f, 14, 3, 4, 5, 3, 9, 9, "田中 陽介", "Yosuke Tanaka", "69位", 25, AIParameter.Country.Japan, "69th"),
        new AIParameter(32, 3, EnemyStyle.Speed, 40, 1.65f, 1.0f, 14, 3, 4, 4, 4, 14, 14, "山田 樹", "Itsuki Yamada", "68位", 25, AIParameter.Country.Japan, "68th"),
        new AIParameter(33, 3, EnemyStyle.Speed, 30, 1.85f, 0.95f, 17, 3, 3, 3, 5, 14, 14, "オマル・ハッサン", "Omar Hassan", "67位", 25, AIParameter.Country.Egypt, "67th"),
        new AIParameter(34, 3, EnemyStyle.OppositeSide, 30, 1.75f, 0.9f, 14, 3, 4, 5, 4, 11, 11, "木村 直樹", "Naoki Kimura", "66位", 25, AIParameter.Country.Japan, "66th"),
        new AIParameter(35, 3, EnemyStyle.Lob, 30, 1.85f, 1.0f, 14, 4, 4, 3, 3, 12, 12, "鈴木 翔", "Sho Suzuki", "65位", 25, AIParameter.Country.Japan, "65th"),
        new AIParameter(36, 3, EnemyStyle.AimPlayer, 20, 1.75f, 0.95f, 17, 4, 3, 5, 4, 12, 12, "ケビン・ミラー", "Kevin Miller", "64位", 25, AIParameter.Country.America, "64th"),
        new AIParameter(37, 3, EnemyStyle.CenterAim, 30, 1.65f, 0.95f, 14, 4, 4, 4, 3, 13, 13, "アルチョム・イワノフ", "Artyom Ivanov", "63位", 25, AIParameter.Country.Belarus, "63rd"),
        new AIParameter(38, 3, EnemyStyle.AimPlayer, 10, 1.75f, 1.0f, 14, 4, 4, 5, 3, 18, 18, "チェ・ヒョヌ", "Choi Hyun-woo", "62位", 25, AIParameter.Country.SouthKorea, "62nd"),
        new AIParameter(39, 3, EnemyStyle.DropShot, 10, 1.85f, 1.0f, 17, 4, 4, 5, 4, 17, 17, "トマ・ペータース", "Thomas Peeters", "61位", 25, AIParameter.Country.Belgium, "61st"),
        new AIParameter(40, 3, EnemyStyle.Lob, 10, 1.65f, 1.0f, 17, 5, 5, 5, 4, 16, 16, "チネドゥ・オカフォー", "Chinedu Okafor", "60位", 25, AIParameter.Country.Nigeria, "60th"),
        new AIParameter(41, 3, EnemyStyle.Speed, 0, 1.85f, 1.0f, 17, 5, 5, 4, 4, 14, 14, "陳 志明", "Chan Chi Ming", "59位", 25, AIParameter.Country.HongKong, "59th"),
        new AIParameter(42, 3, EnemyStyle.CenterAim, 5, 1.75f, 0.95f, 17, 4, 4, 5, 4, 15, 15, "ラファエル・ソウザ", "Rafael Souza", "58位", 25, AIParameter.Country.Brazil, "58th"),
        new AIParameter(43, 3, EnemyStyle.EdgeAim, 5, 1.85f, 1.0f, 17, 4, 5, 5, 5, 19, 19, "タン・ウェイリャン", "Tan Wei Liang", "57位", 25, AIParameter.Country.Singapore, "57th"),
        new AIParameter(44, 3, EnemyStyle.DropShot, 20, 1.65f, 1.0f, 14, 4, 5, 5, 5, 15, 15, "フェリックス・ヴェーバー", "Felix Weber", "56位", 25, AIParameter.Country.Germany, "56th"),
        new AIParameter(45, 4, EnemyStyle.Lob, 20, 1.9f, 1.15f, 24, 5, 4, 4, 4, 19, 19, "アントワーヌ・モロー", "Antoine Moreau", "55位", 30, AIParameter.Country.France, "55th"),
        new AIParameter(46, 4, EnemyStyle.CenterAim, 10, 1.9f, 1.1f, 21, 5, 6, 4, 4, 18, 18, "アントン・カールソン", "Anton Karlsson", "54位", 30, AIParameter.Country.Sweden, "54th"),
        new AIParameter(47, 4, EnemyStyle.Lob, 40, 2.0f, 1.1f, 21, 5, 4, 6, 4, 21, 21, "ヴィクラム・ラオ", "Vikram Rao", "53位", 30, AIParameter.Country.India, "53rd"),
        new AIParameter(48, 4, EnemyStyle.EdgeAim, 0, 2.0f, 1.1f, 21, 6, 6, 5, 5, 17, 17, "トゥンデ・ベロ", "Tunde Bello", "52位", 30, AIParameter.Country.Nigeria, "52nd"),
        new AIParameter(49, 4, EnemyStyle.OppositeSide, 5, 2.1f, 1.05f, 21, 6, 5, 5, 5, 20, 20, "林 航平", "Kohei Hayashi", "51位", 30, AIParameter.Country.Japan, "51st"),
        new AIParameter(50, 4, EnemyStyle.CenterAim, 5, 2.1f, 1.1f, 21, 5, 6, 5, 5, 22, 22, "黄 俊傑", "Huang Chun-chieh", "50位", 30, AIParameter.Country.Taipei, "50th"),
        new AIParameter(51, 4, EnemyStyle.Lob, 35, 2.0f, 1.1f, 24, 5, 5, 5, 6, 17, 17, "ライアン・デイビス", "Ryan Davis", "49位", 30, AIParameter.Country.America, "49th"),
        new AIParameter(52, 4, EnemyStyle.DropShot, 25, 2.0f, 1.05f, 21, 6, 6, 5, 5, 20, 20, "パブロ・ガルシア", "Pablo Garcia", "48位", 30, AIParameter.Country.Spain, "48th"),
        new AIParameter(53, 4, EnemyStyle.DropShot, 5, 2.0f, 1.1f, 21, 6, 5, 5, 6, 22, 22, "ジェームズ・スミス", "James Smith", "47位", 30, AIParameter.Country.England, "47th"),
        new AIParameter(54, 4, EnemyStyle.OppositeSide, 15, 2.0f, 1.1f, 24, 5, 6, 6, 5, 18, 18, "ジョアン・シルバ", "Joao Silva", "46位", 30, AIParameter.Country.Portugal, "46th"),
        new AIParameter(55, 4, EnemyStyle.DropShot, 30, 2.1f, 1.15f, 21, 6, 5, 6, 6, 23, 23, "黄 子健", "Wong Chi Kin", "45位", 30, AIParameter.Country.HongKong, "45th"),
        new AIParameter(56, 4, EnemyStyle.Lob, 20, 2.0f, 1.05f, 24, 5, 6, 5, 5, 23, 23, "ラフル・パテル", "Rahul Patel", "44位", 30, AIParameter.Country.India, "44th"),
        new AIParameter(57, 4, EnemyStyle.Lob, 20, 2.0f, 1.15f, 21, 5, 6, 6, 5, 20, 20, "マテウス・リマ", "Mateus Lima", "43位", 30, AIParameter.Country.Brazil, "43rd"),
        new AIParameter(58, 4, EnemyStyle.OppositeSide, 40, 2.0f, 1.15f, 21, 6, 6, 6, 6, 23, 23, "ユン・ソンミン", "Yoon Sung-min", "42位", 30, AIParameter.Country.SouthKorea, "42nd"),
        new AIParameter(59, 4, EnemyStyle.OppositeSide, 5, 1.9f, 1.1f, 24, 5, 6, 6, 6, 26, 26, "ニクラス・ベッカー", "Niklas Becker", "41位", 30, AIParameter.Country.Germany, "41st"),
        new AIParameter(60, 5, EnemyStyle.Lob, 30, 2.25f, 1.25f, 31, 6, 6, 6, 5, 22, 22, "佐藤 健太", "Kenta Sato", "40位", 35, AIParameter.Country.Japan, "40th"),
        new AIParameter(61, 5, EnemyStyle.CenterAim, 10, 2.35f, 1.3f, 31, 6, 7, 6, 6, 23, 23, "テオ・デュボワ", "Theo Dubois", "39位", 35, AIParameter.Country.France, "39th"),
        new AIParameter(62, 5, EnemyStyle.EdgeAim, 35, 2.25f, 1.25f, 28, 6, 6, 7, 7, 27, 27, "マティアス・ニルソン", "Mattias Nilsson", "38位", 35, AIParameter.Country.Sweden, "38th"),
        new AIParameter(63, 5, EnemyStyle.EdgeAim, 0, 2.15f, 1.25f, 31, 7, 7, 6, 6, 23, 23, "マッズ・ハンセン", "Mads Hansen", "37位", 35, AIParameter.Country.Denmark, "37th"),
        new AIParameter(64, 5, EnemyStyle.Speed, 5, 2.35f, 1.3f, 31, 7, 7, 6, 7, 22, 22, "オスカー・リンドベリ", "Oskar Lindberg", "36位", 35, AIParameter.Country.Sweden, "36th"),
        new AIParameter(65, 5, EnemyStyle.OppositeSide, 15, 2.35f, 1.2f, 31, 7, 8, 7, 7, 25, 25, "渡辺 亮", "Ryo Watanabe", "35位", 35, AIParameter.Country.Japan, "35th"),
        new AIParameter(66, 5, EnemyStyle.DropShot, 5, 2.15f, 1.2f, 28, 7, 7, 6, 6, 27, 27, "アハメド・サラー", "Ahmed Salah", "34位", 35, AIParameter.Country.Egypt, "34th"),
        new AIParameter(67, 5, EnemyStyle.AimPlayer, 40, 2.25f, 1.25f, 28, 8, 7, 8, 7, 25, 25, "キム・ミンジュン", "Kim Min-jun", "33位", 35, AIParameter.Country.SouthKorea, "33rd"),
        new AIParameter(68, 5, EnemyStyle.OppositeSide, 0, 2.25f, 1.3f, 31, 6, 6, 7, 7, 26, 26, "松本 大和", "Yamato Matsumoto", "32位", 35, AIParameter.Country.Japan, "32nd"),
        new AIParameter(69, 5, EnemyStyle.CenterAim, 15, 2.35f, 1.25f, 28, 6, 6, 7, 7, 28, 28, "ティモ・ヴァグナー", "Timo Wagner", "31位", 35, AIParameter.Country.Germany, "31st"),
        new AIParameter(70, 5, EnemyStyle.OppositeSide, 0, 2.25f, 1.3f, 31, 6, 7, 6, 8, 26, 26, "加藤 颯", "Hayate Kato", "30位", 35, AIParameter.Country.Japan, "30th"),
        new AIParameter(71, 5, EnemyStyle.EdgeAim, 15, 2.25f, 1.25f, 28, 8, 7, 6, 7, 27, 27, "ユーゴ・ベルナール", "Hugo Bernard", "29位", 35, AIParameter.Country.France, "29th"),
        new AIParameter(72, 5, EnemyStyle.Lob, 0, 2.35f, 1.2f, 28, 6, 6, 7, 7, 30, 30, "マックス・ハルトマン", "Max Hartmann", "28位", 35, AIParameter.Country.Germany, "28th"),
        new AIParameter(73, 5, EnemyStyle.OppositeSide, 30, 2.25f, 1.3f, 28, 8, 8, 8, 7, 27, 27, "エリック・ヨハンソン", "Erik Johansson", "27位", 35, AIParameter.Country.Sweden, "27th"),
        new AIParameter(74, 6, EnemyStyle.Speed, 35, 2.4f, 1.4f, 38, 8, 8, 8, 7, 27, 27, "中村 蓮", "Ren Nakamura", "26位", 40, AIParameter.Country.Japan, "26th"),
        new AIParameter(75, 6, EnemyStyle.AimPlayer, 20, 2.4f, 1.4f, 35, 8, 7, 8, 7, 29, 29, "ドミトリー・ノヴィク", "Dmitry Novik", "25位", 40, AIParameter.Country.Belarus, "25th"),
        new AIParameter(76, 6, EnemyStyle.DropShot, 20, 2.5f, 1.35f, 35, 8, 7, 8, 7, 29, 29, "楊 帆", "Yang Fan", "24位", 40, AIParameter.Country.China, "24th"),
        new AIParameter(77, 6, EnemyStyle.Lob, 35, 2.4f, 1.45f, 35, 7, 8, 7, 7, 30, 30, "伊藤 拓海", "Takumi Ito", "23位", 40, AIParameter.Country.Japan, "23rd"),
        new AIParameter(78, 6, EnemyStyle.DropShot, 0, 2.5f, 1.35f, 38, 7, 8, 7, 7, 33, 33, "パウル・コッホ", "Paul Koch", "22位", 40, AIParameter.Country.Germany, "22nd"),
        new AIParameter(79, 6, EnemyStyle.AimPlayer, 20, 2.6f, 1.45f, 38, 7, 7, 7, 8, 34, 34, "呉 昊", "Wu Hao", "21位", 40, AIParameter.Country.China, "21st"),
        new AIParameter(80, 6, EnemyStyle.Lob, 5, 2.4f, 1.35f, 35, 8, 9, 9, 8, 30, 30, "林 冠宇", "Lin Kuan-yu", "20位", 40, AIParameter.Country.Taipei, "20th"),
        new AIParameter(81, 6, EnemyStyle.EdgeAim, 35, 2.4f, 1.4f, 35, 7, 9, 8, 8, 30, 30, "パク・ソンホ", "Park Seong-ho", "19位", 40, AIParameter.Country.SouthKorea, "19th"),
        new AIParameter(82, 6, EnemyStyle.OppositeSide, 25, 2.5f, 1.4f, 35, 9, 8, 8, 8, 30, 30, "周 斌", "Zhou Bin", "18位", 40, AIParameter.Country.China, "18th"),
        new AIParameter(83, 6, EnemyStyle.EdgeAim, 5, 2.6f, 1.35f, 35, 8, 8, 9, 9, 36, 36, "高橋 大輝", "Daiki Takahashi", "17位", 40, AIParameter.Country.Japan, "17th"),
        new AIParameter(84, 6, EnemyStyle.CenterAim, 5, 2.4f, 1.35f, 35, 8, 9, 8, 8, 33, 33, "許 毅", "Xu Yi", "16位", 40, AIParameter.Country.China, "16th"),
        new AIParameter(85, 6, EnemyStyle.Speed, 15, 2.6f, 1.45f, 38, 9, 9, 8, 8, 32, 32, "ヨナス・マイヤー", "Jonas Meyer", "15位", 40, AIParameter.Country.Germany, "15th"),
        new AIParameter(86, 6, EnemyStyle.CenterAim, 20, 2.4f, 1.4f, 35, 8, 8, 8, 9, 32, 32, "陳 建宏", "Chen Chien-hung", "14位", 40, AIParameter.Country.Taipei, "14th"),
        new AIParameter(87, 7, EnemyStyle.AimPlayer, 30, 2.75f, 1.5f, 45, 9, 9, 8, 8, 31, 31, "イ・ジフン", "Lee Ji-hoon", "13位", 45, AIParameter.Country.SouthKorea, "13th"),
        new AIParameter(88, 7, EnemyStyle.AimPlayer, 35, 2.65f, 1.55f, 42, 8, 8, 8, 8, 38, 38, "黄 濤", "Huang Tao", "12位", 45, AIParameter.Country.China, "12th"),
        new AIParameter(89, 7, EnemyStyle.Speed, 15, 2.65f, 1.55f, 45, 9, 9, 8, 9, 38, 38, "孫 浩", "Sun Hao", "11位", 45, AIParameter.Country.China, "11th"),
        new AIParameter(90, 7, EnemyStyle.AimPlayer, 25, 2.65f, 1.5f, 42, 8, 8, 10, 8, 37, 37, "井上 慎吾", "Shingo Inoue", "10位", 45, AIParameter.Country.Japan, "10th"),
        new AIParameter(91, 7, EnemyStyle.OppositeSide, 0, 2.75f, 1.55f, 45, 9, 9, 8, 8, 36, 36, "チョン・ユンソク", "Jung Yoon-seok", "9位", 45, AIParameter.Country.SouthKorea, "9th"),
        new AIParameter(92, 7, EnemyStyle.EdgeAim, 5, 2.75f, 1.5f, 42, 9, 8, 9, 9, 36, 36, "劉 洋", "Liu Yang", "8位", 45, AIParameter.Country.China, "8th"),
        new AIParameter(93, 7, EnemyStyle.CenterAim, 30, 2.75f, 1.6f, 42, 9, 8, 9, 10, 36, 36, "張 偉", "Zhang Wei", "7位", 45, AIParameter.Country.China, "7th"),
        new AIParameter(94, 7, EnemyStyle.AimPlayer, 25, 2.85f, 1.5f, 42, 10, 8, 8, 10, 37, 37, "羅 軍", "Luo Jun", "6位", 45, AIParameter.Country.China, "6th"),
        new AIParameter(95, 7, EnemyStyle.DropShot, 5, 2.75f, 1.6f, 42, 9, 8, 8, 9, 38, 38, "王 磊", "Wang Lei", "5位", 45, AIParameter.Country.China, "5th"),
        new AIParameter(96, 7, EnemyStyle.EdgeAim, 5, 2.85f, 1.6f, 42, 10, 9, 9, 9, 36, 36, "馬 剛", "Ma Gang", "4位", 45, AIParameter.Country.China, "4th"),
        new AIParameter(97, 7, EnemyStyle.AimPlayer, 5, 2.75f, 1.55f, 42, 9, 10, 8, 10, 37, 37, "趙 鵬", "Zhao Peng", "3位", 45, AIParameter.Country.China, "3rd"),
        new AIParameter(98, 7, EnemyStyle.Speed, 30, 2.65f, 1.6f, 45, 10, 10, 10, 10, 39, 39, "李 強", "Li Qiang", "2位", 45, AIParameter.Country.China, "2nd"),
        new AIParameter(99, 7, EnemyStyle.Speed, 15, 2.75f, 1.5f, 45, 9, 9, 10, 9, 37, 37, "陳 傑", "Chen Jie", "1位", 45, AIParameter.Country.China, "1st")
    };

    /// <summary>
    /// Set by AIInstance and null until then; ServeMovePosX allows a null here, but StyleSelect
    /// does not.
    /// </summary>
    public AIParameter para;
    /// <summary>
    /// Stored as positive magnitudes, and AimPosition negates the left one, so 0.65 here means x =
    /// -0.65.
    /// </summary>
    [SerializeField] private float aimSidePositionLeft = 0.65f;     // 左に狙える端（xの大きさ）
    [SerializeField] private float aimSidePositionRight = 0.65f;    // 右に狙える端
    [SerializeField] private int rallyManyCount = 6;                // この回数から長いラリー
    /// <summary>
    /// Applied both to the player's x and to the CPU's own x when StyleSelect chooses tables.
    /// </summary>
    [SerializeField] private float centerWidth = 0.25f;             // 真ん中とみなす幅（x ±）
    [SerializeField] private float frontDepth = 1.2f;               // これより手前（|z|）は前
    [SerializeField] private float backDepth = 1.9f;                // これより奥（|z|）は後ろ
    /// <summary>
    /// Between lowBall and highBall, no height table is added at all.
    /// </summary>
    [SerializeField] private float highBall = 1.1f;                 // これより高いボールは高い球
    [SerializeField] private float lowBall = 0.85f;                 // これより低いボールは低い球
    /// <summary>
    /// Added to the net height in Shot's clearance test, so a larger margin makes Shot raise the
    /// arc more often.
    /// </summary>
    [SerializeField] private float netMargin = 0.08f;               // ネットの上を越える余裕
    private bool aimSidechange;
    private int enemyNumber;
    /// <summary>
    /// Looked up on each Shot while it is null, then cached; if no BallMove exists, Shot uses a
    /// fixed gravity.
    /// </summary>
    private BallMove ball;

    public int EnemyNumber { get => enemyNumber; set => enemyNumber = value; }
    /// <summary>
    /// Valid enemyNumber values run from 0 to AIParaCount - 1.
    /// </summary>
    public int AIParaCount { get => aiPara.Count; }
    public float AimSidePositionLeft { get => aimSidePositionLeft; set => aimSidePositionLeft = value; }
    public float AimSidePositionRight { get => aimSidePositionRight; set => aimSidePositionRight = value; }
    public bool AimSidechange { get => aimSidechange; set => aimSidechange = value; }

    public static string LevelText(int i)
    {
        // i indexes the roster directly, so it must be in 0..AIParaCount-1, like enemyNumber.
        return AIParameter.LevelPlayStyle(aiPara[i].level);
    }

    public static string AimText(int i)
    {
        return AIParameter.AimBall(aiPara[i].aim);
    }

    public void AIInstance()
    {
        // List indexing throws if enemyNumber lies outside the roster.
        para = aiPara[enemyNumber];
    }

    /// <summary>
    /// Picks this shot's style and returns the launch velocity. The sign of power.z gives the
    /// direction of play, |power.y| / 3 scales the arc (3 is the CPU's normal lift).
    /// </summary>
    public Vector3 AIThink(int rallyCount, int nonSmashCount, float moveSpeed, Vector3 power, Vector3 ballPos, Vector3 aimPos, Vector3 ownPos, out EnemyStyle style)
    {
        // The style is chosen first because the apex, the extra down force and the landing point
        // all depend on it.
        style = StyleSelect(rallyCount, nonSmashCount, aimPos, ownPos);
        // A power.z of exactly 0 counts as +1, so the shot then goes toward positive z.
        float direction = power.z < 0f ? -1f : 1f;
        // These defaults apply to AimPlayer, OppositeSide, CenterAim and EdgeAim; the switch
        // overrides them for the other three styles.
        float height = 0.4f;
        float extraDown = 0.001f;
        switch (style)
        {
            case EnemyStyle.Speed:
                height = 0.25f;
                // Speed pairs the lowest arc with the largest extraDown, which Shot adds into
                // gravity, so the ball travels flatter and comes down sooner.
                extraDown = 0.011f;
                break;
            case EnemyStyle.Lob:
                height = 1f;
                break;
            case EnemyStyle.DropShot:
                height = 0.3f;
                break;
        }
        // For example, a Lob with power.y = -1.5 peaks 1 × 1.5 / 3 = 0.5 above the table, and a
        // Speed shot with power.y = 3 peaks 0.25 above it.
        height *= Mathf.Abs(power.y) / 3f;
        // Shot expects an absolute apex height, so the table height is added here.
        return Shot(ballPos, AimPosition(style, aimPos, direction), BallBase.TableHeight + height, extraDown);
    }

    /// <summary>
    /// The x from which the CPU serves: low levels anywhere near the centre, from level 4 on the
    /// side away from the player; within the edges a gimmick gives (AimSidechange).
    /// </summary>
    public float ServeMovePosX(Vector3 playerPos)
    {
        // From level 4 up, the CPU mirrors the player: a player at x = 0.3 gives -0.3, and one at
        // 0.7 gives -0.4 after the clamp. A null para takes the random branch.
        float x = para != null && para.level >= 4 ? Mathf.Clamp(-playerPos.x, -0.4f, 0.4f) : Random.Range(-0.3f, 0.3f);
        // This only changes x when an edge lies inside it; with a left edge of 0.3, for example, x
        // = -0.4 becomes -0.3.
        return aimSidechange ? Mathf.Clamp(x, -aimSidePositionLeft, aimSidePositionRight) : x;
    }

    private EnemyStyle StyleSelect(int rallyCount, int nonSmashCount, Vector3 aimPos, Vector3 ownPos)
    {
        // Roster levels 1..7 become row indexes 0..6 for every weight table.
        int level = Mathf.Clamp(para.level, 1, 7) - 1;
        // A new array is built on each call, so adding weights never changes para.aimPoint; it has
        // one slot per EnemyStyle, in enum order.
        int[] points = new int[7];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = para.aimPoint[i];
        }

        // Each PointAdd adds one row, chosen by the rally or court situation, onto the base
        // weights. Rows from all tables are summed, so a large negative entry in one can wipe out
        // a style entirely.
        PointAdd(points, rallyCount < rallyManyCount ? para.RallyLessCount : para.RallyManyCount, level);
        // aimPos is the player's position, and an |x| below centerWidth selects the centre table.
        PointAdd(points, Mathf.Abs(aimPos.x) < centerWidth ? para.Player1Center : para.Player1Side, level);
        PointAdd(points, DepthTable(Mathf.Abs(aimPos.z), para.Player1Back, para.Player1Front, para.Player1Middle), level);
        float ownX = Mathf.Abs(ownPos.x);
        // The table edge is tested first, so beyond TableHalfWidth the side-out table is used
        // rather than the side table.
        PointAdd(points, ownX > BallBase.TableHalfWidth ? para.Player2SideOut : ownX < centerWidth ? para.Player2Center : para.Player2Side, level);
        PointAdd(points, DepthTable(Mathf.Abs(ownPos.z), para.Player2Back, para.Player2Front, para.Player2Middle), level);
        // The ball's height at the CPU picks the last table; between the two thresholds, nothing
        // is added.
        if (ownPos.y > highBall)
        {
            PointAdd(points, para.BallPositionHigh, level);
        }
        else if (ownPos.y < lowBall)
        {
            PointAdd(points, para.BallPositionLow, level);
        }
        // 強打しない球が続くほど速い打球を混ぜる（レベル1は得意な打球のみ）
        points[(int)EnemyStyle.Speed] += nonSmashCount * level;

        // Only positive weights count toward the total, so a style at zero or below can never be
        // picked.
        int total = 0;
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i] > 0)
            {
                total += points[i];
            }
        }
        // If every weight is zero or negative, the opponent's own favoured style is returned.
        if (total <= 0)
        {
            return para.aim;
        }
        // Integer Random.Range excludes the top, so roll runs from 0 to total - 1. For example,
        // weights 5, 0, -3, 10, 5, 0, 0 give a total of 20; a roll of 7 passes AimPlayer (7 - 5 =
        // 2), skips the next two and lands on EdgeAim.
        int roll = Random.Range(0, total);
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i] <= 0)
            {
                continue;
            }
            if (roll < points[i])
            {
                return (EnemyStyle)i;
            }
            roll -= points[i];
        }
        // This is not reached when total is positive, because roll always stays below the sum of
        // the positive weights; it gives every path a return value.
        return para.aim;
    }

    private int[][] DepthTable(float depth, int[][] back, int[][] front, int[][] middle)
    {
        // The comparisons are strict, so a depth of exactly backDepth or frontDepth falls to
        // middle.
        if (depth > backDepth)
        {
            return back;
        }
        return depth < frontDepth ? front : middle;
    }

    private void PointAdd(int[] points, int[][] table, int level)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // table[level] needs at least seven entries, one per style, and each table needs a row
            // for each of the seven levels.
            points[i] += table[level][i];
        }
    }

    /// <summary>
    /// Where the shot lands on the other half (direction -1: the player's half, z &lt; 0).
    /// </summary>
    private Vector3 AimPosition(EnemyStyle style, Vector3 aimPos, float direction)
    {
        float left = -aimSidePositionLeft;
        float right = aimSidePositionRight;
        // With AimSidechange set, the centre moves to the midpoint of the edges: a left edge of
        // 0.5 and a right edge of 0.7 give a centre of 0.1.
        float center = aimSidechange ? (left + right) / 2f : 0f;
        float x = center;
        // This is the distance from the net along z; CenterAim keeps this default and the centre
        // x.
        float depth = 0.8f;
        switch (style)
        {
            case EnemyStyle.AimPlayer:
                x = aimPos.x;
                // The player's depth is copied only when the player stands on the target half and
                // within the table; otherwise the default 0.8 stays.
                if (aimPos.z * direction > 0f && Mathf.Abs(aimPos.z) < BallBase.TableHalfLength)
                {
                    depth = Mathf.Abs(aimPos.z);
                }
                break;
            case EnemyStyle.OppositeSide:
                // The shot goes 0.1 inside the edge away from the player; a player exactly at the
                // centre counts as the left side, so the shot goes right.
                x = aimPos.x > center ? left + 0.1f : right - 0.1f;
                break;
            case EnemyStyle.EdgeAim:
                x = Random.Range(0, 2) == 0 ? left : right;
                depth = 1.05f;
                break;
            case EnemyStyle.Speed:
                // The scaling is from x = 0, not from the centre: with edges of 0.65, x is ±0.455,
                // and the shot lands deep at 1.1.
                x = (aimPos.x > center ? left : right) * 0.7f;
                depth = 1.1f;
                break;
            case EnemyStyle.Lob:
                // Float Random.Range includes both ends, and halving keeps Lob and DropShot within
                // half the width around x = 0.
                x = Random.Range(left, right) * 0.5f;
                depth = 0.85f;
                break;
            case EnemyStyle.DropShot:
                x = Random.Range(left, right) * 0.5f;
                // This is the shortest landing, just past the net; the clamp below still holds it
                // at least 0.2 from the net.
                depth = 0.35f;
                break;
        }
        // This clamp matters mostly after AimPlayer, whose x is the player's own and can lie
        // beyond the edges.
        x = Mathf.Clamp(x, left, right);
        // The landing stays at least 0.2 from the net and 0.15 short of TableHalfLength; for
        // example, an AimPlayer depth of 0.1 becomes 0.2.
        depth = Mathf.Clamp(depth, 0.2f, BallBase.TableHalfLength - 0.15f);
        // y places the ball's centre one radius above the table top, so Shot solves for the ball
        // touching the surface.
        return new Vector3(x, BallBase.TableHeight + BallBase.BallRadius, depth * direction);
    }

    /// <summary>
    /// The launch from from that peaks at apex and comes down on to, raised until it clears the
    /// net. extraDown is the downForce the racket is expected to add.
    /// </summary>
    private Vector3 Shot(Vector3 from, Vector3 to, float apex, float extraDown)
    {
        if (ball == null)
        {
            ball = FindObjectOfType<BallMove>();
        }
        // The downward acceleration is the ball's gravity plus whatever DownForceAcceleration
        // returns for extraDown; without a ball, a fixed 9.81 × 0.5 is used.
        float gravity = ball != null ? ball.Gravity + ball.DownForceAcceleration(extraDown) : 9.81f * 0.5f;
        Vector3 velocity = Vector3.zero;
        // There are at most six tries, and each failed net test raises the apex by 0.1. The last
        // try is therefore 0.5 above the requested apex, and its velocity is returned even if it
        // still hits the net.
        for (int i = 0; i < 6; i++)
        {
            // If the ball starts above apex, up is zero and the ball is launched flat and only
            // falls. top must not be below to.y, or the fall time becomes NaN.
            float top = Mathf.Max(apex, from.y);
            float up = Mathf.Sqrt(2f * gravity * (top - from.y));
            // Flight time is the rise to top plus the fall from top to the landing height. For
            // example, with gravity 10, from.y 1.0, top 1.5 and to.y 0.8: up = √10 ≈ 3.16, the
            // rise takes 0.32 s, the fall takes √0.14 ≈ 0.37 s, and time ≈ 0.69 s.
            float time = up / gravity + Mathf.Sqrt(2f * (top - to.y) / gravity);
            // Horizontal speed is constant over the flight, so the x and z components are the
            // distance divided by that time.
            velocity = new Vector3((to.x - from.x) / time, up, (to.z - from.z) / time);
            // If the start and the landing are on the same side of z = 0, or there is no z motion,
            // there is no net to cross.
            if (from.z * to.z >= 0f || velocity.z == 0f)
            {
                break;
            }
            // This is the time at which z reaches 0, the net plane; the ball's height at that
            // moment follows from the same launch speed and gravity.
            float netTime = -from.z / velocity.z;
            if (from.y + up * netTime - gravity * netTime * netTime / 2f >= BallBase.NetHeight + netMargin)
            {
                break;
            }
            // The arc is raised so the next try passes higher over the net at the same landing
            // point.
            apex += 0.1f;
        }
        return velocity;
    }
}
