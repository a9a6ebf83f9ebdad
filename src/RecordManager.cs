/*
 * Holds the score, best score, coins, owned characters and free-gift time, keeps them in obscured
 * types and stores them through ObscuredPrefs. The score and coin setters also refresh their UI
 * labels. Awake registers the singleton and loads everything, so instance is null until then.
 * Setting a score above the best score raises the best score and shows the best-score badge.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RecordManager : MonoBehaviour {

	public static RecordManager instance{get;private set;}
	public bool writeReview;

	ObscuredInt _bestscore = 0;
	public int bestscore { 
		get { return _bestscore; } 
		private set { _bestscore = value;
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			builder.Append((int)_bestscore);
			bestScoreLabel.text = builder.ToString(); }
	}
	
	ObscuredInt _score;
	public int score { 
		get { return (int)_score; } set { 
			_score = value; System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append((int)_score);
			
			scoreText.text = builder.ToString();
			
			if((int)_score > bestscore)
			{
				bestscore = _score;
				ShowBestScoreObj();
			}
		} 
	}
	ObscuredInt _coin;
	public int coin { get { return (int)_coin; } set { 
			_coin = value;
			// Negative values are stored as 0.
			if((int) _coin<=0)
			{
				_coin = 0;
			}
			// Splits the value into six decimal digits and puts "c" before each one. Leading zeros
			// are dropped, so 2050 becomes "c2c0c5c0" and 0 becomes "c0".
			int t1 = (int)_coin/100000;
			int t2 =((int)_coin-t1*100000)/10000;
			int t3 =((int)_coin-t1*100000-t2*10000)/1000;
			int t4 =((int)_coin-t1*100000-t2*10000-t3*1000)/100;
			int t5 =((int)_coin-t1*100000-t2*10000-t3*1000-t4*100)/10;
			int t6 =((int)_coin-t1*100000-t2*10000-t3*1000-t4*100-t5*10);
			
			string t1_1 ="c"+t1;
			string t2_1 ="c"+t2;
			string t3_1 ="c"+t3;
			string t4_1 ="c"+t4;
			string t5_1 ="c"+t5;
			string t6_1 ="c"+t6;

			if(t1!=0)
			{
				coinLabel.text = t1_1+t2_1+t3_1+t4_1+t5_1+t6_1;
			}else if(t2!=0)
			{
				coinLabel.text = t2_1+t3_1+t4_1+t5_1+t6_1;
			}
			else if(t3!=0)
			{
				coinLabel.text = t3_1+t4_1+t5_1+t6_1;
			}
			else if(t4!=0)
			{
				coinLabel.text = t4_1+t5_1+t6_1;
			}
			else if(t5!=0)
			{
				coinLabel.text = t5_1+t6_1;
			}else{
				coinLabel.text = t6_1;
			}

			coinLabelOnPlay.text  = coinLabel.text ;
			
		} }

	ObscuredBool[] _characterIndx = new ObscuredBool[300];


	public UILabel scoreText;
	public UILabel bestScoreLabel;
	public UILabel coinLabel;
	public UILabel coinLabelOnPlay;
	public ObscuredInt characterIndex;
	public GameObject bestScoreObj;

	void Awake()
	{
		instance= this;
		// Runs before LoadData while the best score is still 0, so a score of 0 leaves the badge
		// hidden.
		score = 0;
		HideBestScoreObj();
		LoadData();
	}

	void LoadData()
	{
		bestscore = ObscuredPrefs.GetInt("bestscore",0);
		coin = ObscuredPrefs.GetInt("coin",0);

		characterIndex =	ObscuredPrefs.GetInt("characterIndex",0);
		tuto =	 ObscuredPrefs.GetBool("tuto",false);
		// The first two characters count as owned when no saved value exists; the rest of the 300
		// slots default to not owned.
		_characterIndx[0] = ObscuredPrefs.GetBool("character_0",true);
		_characterIndx[1] = ObscuredPrefs.GetBool("character_1",true);

		for(int i = 2 ;i<300;++i)
		{
			_characterIndx[i] = ObscuredPrefs.GetBool("character_"+i,false);
		}

		 // -1 marks that no gift time was ever stored. In that case NextFreeGiftTime(0) records
		 // the current time and raises the index to 0.
		 freeGiftIndex = ObscuredPrefs.GetInt("freeGiftIndex",-1);

		System.DateTime nowTime = System.DateTime.Now;

		
		// Each part defaults to the current clock, so a missing record yields the present time.
		freegift_year = ObscuredPrefs.GetInt("freegift_year",nowTime.Year);
		freegift_month = ObscuredPrefs.GetInt("freegift_month",nowTime.Month);
		freegift_day = ObscuredPrefs.GetInt("freegift_day", nowTime.Day);
		freegift_hour = ObscuredPrefs.GetInt("freegift_hour",nowTime.Hour);
		freegift_min = ObscuredPrefs.GetInt("freegift_min",nowTime.Minute);
		freegift_sec = ObscuredPrefs.GetInt("freegift_sec",nowTime.Second);

		if((int)freeGiftIndex == -1)
		{	
			NextFreeGiftTime(0);	
		}

		writeReview = ObscuredPrefs.GetBool("writeReview",false);
	
		UpdateKey();
	}
	
	/// <summary>
	/// Writes only the best score, coins and selected character. Owned characters, tutorial, review
	/// and gift values are written by their own methods.
	/// </summary>
	public void SaveData()
	{
		ObscuredPrefs.SetInt("bestscore",bestscore);
		ObscuredPrefs.SetInt("coin",coin);
		ObscuredPrefs.SetInt("characterIndex",characterIndex);
		
	}

	public bool HaveCharacter(int index)
	{
		// index must be from 0 to 299.
		return _characterIndx[index];
	}

	public void SaveCharacter(int index)
	{
		_characterIndx[index] = true;
		ObscuredPrefs.SetBool("character_"+index,true);
		ObscuredPrefs.SetInt("coin",coin);
	}
	
	

	public void WriteReview()
	{
		writeReview = true;
		ObscuredPrefs.SetBool("writeReview",writeReview);
		Invoke("GetReviewReward",0.1f);
	}

	void GetReviewReward()
	{		
		
		
	}


	bool tuto;

	public void SaveTutorial()
	{
		ObscuredPrefs.SetBool("tuto",tuto);

	}

	public void UpdateKey()
	{
		// Gives ObscuredInt a new random key from 100 to 9999.
		ObscuredInt.SetNewCryptoKey(Random.Range(100,10000));
	}

	public void HideBestScoreObj()
	{
		bestScoreObj.SetActive(false);
	}

	void ShowBestScoreObj()
	{
		bestScoreObj.SetActive(true);
	}

	

	public ObscuredInt freeGiftIndex = 0;

	ObscuredInt freegift_year = 0;
	ObscuredInt freegift_month = 0;
	ObscuredInt freegift_day = 0;
	ObscuredInt freegift_hour = 0;
	ObscuredInt freegift_min = 0;
	ObscuredInt freegift_sec = 0 ;
	
	
	/// <summary>
	/// Rebuilds the stored gift time from its six saved parts.
	/// </summary>
	public System.DateTime FreeGiftTime()
	{
		return new System.DateTime(freegift_year,freegift_month,freegift_day,freegift_hour,freegift_min,freegift_sec);
	}

	/// <summary>
	/// Sets the next gift time to now plus min minutes, stores each part and counts one more gift
	/// in freeGiftIndex.
	/// </summary>
	public void NextFreeGiftTime(int min)
	{
		
		System.DateTime nowTime = System.DateTime.Now;

		nowTime = nowTime.AddMinutes(min);		
		
		freegift_year = nowTime.Year;
		freegift_month = nowTime.Month ;
		freegift_day = nowTime.Day;
		freegift_hour = nowTime.Hour;
		freegift_min = nowTime.Minute;
		freegift_sec = nowTime.Second;
		
		
		ObscuredPrefs.SetInt("freegift_year",freegift_year);
		ObscuredPrefs.SetInt("freegift_month",freegift_month);
		ObscuredPrefs.SetInt("freegift_day", freegift_day);
		ObscuredPrefs.SetInt("freegift_hour",freegift_hour);
		ObscuredPrefs.SetInt("freegift_min",freegift_min);
		ObscuredPrefs.SetInt("freegift_sec",freegift_sec);

		freeGiftIndex++;
		ObscuredPrefs.SetInt("freeGiftIndex",freeGiftIndex);

	}
}
