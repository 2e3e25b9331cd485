/*
 * Holds the rank-match result widgets: match-format groups, rank tiers, stars, league names and
 * medals, and a score bar. The only thing it writes is the change in rank score, which goes to a
 * label.
 */
using UnityEngine;

public class PVP_ResultUIRankScore : MonoBehaviour {

    //显示赛制.
    public GameObject grpRankMatch;
    public GameObject grpSeriesMatch;

     //段位.
    public GameObject grpRank_A;
    public GameObject grpRank_B;
    public GameObject grpRank_C;
    public GameObject grpRank_D;
    public GameObject grpRank_S;
    
     //星级.
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject star5;


    //联赛开始显示的段位图片.
    public GameObject grpSeriesNameS;
    public GameObject grpSeriesNameD;
    public GameObject grpSeriesNameM;

    //联赛开始时显示的段位.
    public GameObject imgBronze;
    public GameObject imgSilver;
    public GameObject imgGolden;

    public UILabel addScoreLabel;

    //积分进度条
    public UISlider progress;
    public UILabel LabelScore;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetRankScoreInfo(int roomType, int rankScore, int addRankScore)
    {
        // Zero and positive changes get an explicit plus sign, so 5 shows as "+5" and 0 as "+0".
        // Negative numbers already carry their minus from ToString, so -3 shows as "-3".
        if (addRankScore >= 0)
        {
            addScoreLabel.text = "+" + addRankScore.ToString();
        }
        else
        {
            addScoreLabel.text = addRankScore.ToString();
        }
    }
}
