/*
 * Models one eight-team group playing a single round robin. Matchup pairs every team with each
 * other team once over seven days, and Result and TotalPoint record outcomes only after InitLeague
 * has reset them.
 */
using UnityEngine;

// それぞれの組のクラス
public class League
{
    public void InitLeague() {
        for(int i = 0; i < 28; i++) {
            Matches[i] = new MatchStatus();
        }
        for(int i = 0; i < 8; i++) {
            TotalPoint[i] = 0;
            for(int j = 0; j < 8; j++) {
                Result[i,j] = 3; // 0～2は勝敗。3は未対戦で、得点計算に加算しない
            }
        }
    }

    // 8チーム
    public Team[] Participants = new Team[8];
    
    // 各日の対戦組み合わせ。
    // 7日×4試合＝28試合
    public int[,,] Matchup = new int[7, 4, 2] {
        { {3,4}, {2,5}, {1,6}, {0,7} },
        { {3,5}, {2,4}, {1,7}, {0,6} },
        { {3,6}, {2,7}, {1,4}, {0,5} },
        { {3,7}, {2,6}, {1,5}, {0,4} },
        { {4,7}, {5,6}, {1,2}, {0,3} },
        { {5,7}, {4,6}, {1,3}, {0,2} },
        { {6,7}, {4,5}, {2,3}, {0,1} },
    };

    public MatchStatus[] Matches = new MatchStatus[28];
    /// <summary>
    /// Indexed [team, opponent] from that team's side, so each match fills two mirrored cells,
    /// while the diagonal stays 3.
    /// </summary>
    public int[,] Result = new int[8, 8];
    public int[] TotalPoint = new int[8];
}
