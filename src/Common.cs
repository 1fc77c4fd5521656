/*
 * Shared enums for the match code: control mode, move category, body part, physical parameter,
 * ring side, the display phases of a match and the outcomes of a submission turn. Mode values are
 * stored as ints, as Tournament_Main does when it writes (int)Mode.Auto into
 * MatchStatus.MatchMode.
 */
using UnityEngine;

public enum Mode
{
    Manual = 0,     // プレイヤーが操作するモード
    Auto,           // 一人が操作し、もう片方がＣＰＵ(攻防が選択できずランダム)モード
    Calc,           // 計算のみを行うモード
}


public enum MvCategoly
{
    Throw = 0,
    Submission,
    Power,
    Strike,
    Flying,
    Other,
    Special,
    Tag
}

public enum Body
{
    Head = 0,
    Arm,
    Leg
}

public enum PhysicalPalam
{
    Mustle = 0,
    Dexterity,
    Stamina,
    Recovery,
    Quickness,
    Guts
}

public enum Side
{
    Red,        // red
    Blue
}

public enum DisplayMode
{
    AutoTurnStart = 0,      //　次のターン自動進行モード
    FinishDuel,             //  試合終了モード
    SubmissionScene,        // 捕縛技シーン
    FallCut,                // ピンフォール時、演出カットモード
    FallScene,              // ピンフォール時演出
    CallGiveup,             // ギブアップ宣言時のコールフェイズ
    SubCutin,               // 反則とフォールを兼ねる捕縛技の、フォール&反則カットインモード
    SetResult,              // 試合結果を決定
    MakeNewTurn,            // 次のターンへ進める
    MatchFinish,            // 試合終了の処理
    MoveResultScene         // 結果画面へ移動
}

//　switch式の中に定数を書く場合は定数の名前空間は省かない

public enum SubmissionTurn
{
    Release = 0,            // 脱出に成功
    Escaped,                // タイ
    Maxtimes,               // 捕縛技終了ターン
    Giveup,                 // ギブアップされた
    NotRelease,             // 脱出ボタンを押さなかった、押せなかった
    Escapeing,              // 脱出中＝捕縛完了
}
