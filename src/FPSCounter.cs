/*
 * Shows the average frame rate in a Text label, recomputed every updateInterval seconds from the
 * rates summed since the last update.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {

    float accum = 0;//fps加算用変数
    int frames = 0;//フレーム加算用変数
    float timeleft;//計算周期残り時間
    [SerializeField] private float updateInterval = 0.5f;//計算周期
    private float fps;//fps用表示変数
    [SerializeField] private Text text;

    void Update()
    {
        //残り時間を計算
        timeleft -= Time.deltaTime;
        //1フレーム前の経過秒数(Time.deltaTime)での加算処理
        accum += Time.timeScale / Time.deltaTime;
        // Each frame's rate is summed and later divided by the frame count; with timeScale 1,
        // frames of 0.02 and 0.04 seconds average to 37.5 FPS.
        frames++;//フレームカウントをカウントアップ

        //以下、計算周期を過ぎていたら
        if (0 < timeleft)
        {
            return;
        }
        //加算結果をframesで割りfpsを計算
        fps = accum / frames;

        // timeleft starts at 0, so the first label update happens on the first frame.
        timeleft = updateInterval;//残り時間に計算周期を代入
        accum = 0;//加算用変数にゼロ代入
        frames = 0;//フレームカウントにゼロ代入

        text.text = "FPS : " + fps.ToString("f2");//fpsを表示
    }
}
