using UnityEngine;

//カードを定義するためのクラス
public class Card{
    //カードの種類
    public int categoly;
    //カードのランク
    public int rank;
    //公開済みかどうか
    public bool reveal;
}
