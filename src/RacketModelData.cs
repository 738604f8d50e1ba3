/*
 * Holds one racket's catalogue entry as public fields: identifiers, a name and an English name,
 * four base stats, how the racket is obtained, the increase for each stat, and rarity. The
 * constructor copies every argument into the field of the same name.
 */
using UnityEngine;


/// <summary>
/// ラケットの情報を取得する
/// </summary>
public class RacketModelData
{
    public int racketID;
    public int racketModelNumber; // ラケットの番号
    public string name; // ラケットの名前
    public string nameEng; // ラケットの名前(英語)
    public float power; // 攻撃力
    public float spin; // スピン力
    public float stamina; // スタミナ最大値
    public float control; // スタミナ回復力
    public int getType; // 0 = 買うだけ, 1 = 買ってガチャを回し当てる
    public float powerUPVolume; // 攻撃力が上昇する場合の値
    public float spinUPVolume; // スピン力上昇
    public float staminaUPVolume; // スタミナ上昇
    public float controlUPVolume; // スタミナ回復上昇
    public int rarity;//レアリティ プレミアムラケット(0) アーリーアダプター(1)  初期は１です
    /// <summary>
    /// No checks are made, so the object holds exactly the values passed in, and callers that omit
    /// rarity get 1.
    /// </summary>
    public RacketModelData(int racketID,int racketModelNumber, string name, string nameEng, float power, float spin, float stamina, float control
                                   , int getType, float powerUPVolume, float spinUPVolume, float staminaUPVolume, float controlUPVolume, int rarity=1)
    {
        this.racketID = racketID;
        this.racketModelNumber = racketModelNumber;
        this.name = name;
        this.nameEng = nameEng;
        this.power = power;
        this.spin = spin;
        this.stamina = stamina;
        this.control = control;
        this.getType = getType;
        this.powerUPVolume = powerUPVolume;
        this.spinUPVolume = spinUPVolume;
        this.staminaUPVolume = staminaUPVolume;
        this.controlUPVolume = controlUPVolume;
        this.rarity = rarity;
    }
}
