/*
 * Keeps the player's level, experience and next-level threshold in PlayerPrefs and mirrors them to
 * the GameManager UI. Thresholds come from a JSON array loaded in Awake. Setting Exp runs the
 * level-up logic, which can raise several levels at once and calls PlayerHealth.Levelup for each
 * level. It also counts keys picked up in the current scene; that count is not saved.
 */
using UnityEngine;

public class PlayerStat : MonoBehaviour
{
	
	private GameObject gameManagerObject;
	private GameManager gameManager;

	public PlayerHealth playerHealth;
	
	/// <summary>
	/// Index level-1 holds the threshold for the current level, and levels from 50 upward reuse the
	/// last entry.
	/// </summary>
	private int[] nextLevelExp;
	
	private int level;
	private int exp;
	private int nextExp;
	
	private int key;
	
	// Save File Prefix
	private string starPrefName = "Player-Star";

	
	// Getters and Setters
	public int Level
	{
		get{return level;}
		set{level = value;}
	}
	
	public int Exp
	{
		get{return exp;}
		// The value replaces the total instead of adding to it, so callers pass the new total
		// experience.
		set{AddExp (value);}
	}
	
	public int NextExp
	{
		get{return nextExp;}
		set{nextExp = value;}
	}
	
	void Awake()
	{
		gameManagerObject = GameObject.FindGameObjectWithTag("GameManager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
		
		InitNextExp();
		
		level = PlayerPrefs.GetInt ("Player Level");
		// A stored 0 means nothing has been saved yet, so play starts at level 1.
		if (level == 0)
		{
			level = 1;	
		}
		
		exp = PlayerPrefs.GetInt ("Player Exp");
		
		nextExp = PlayerPrefs.GetInt ("Player NextExp");
		if (nextExp == 0)
			nextExp = nextLevelExp[0];

		if (gameManager)
        {
            gameManager.UpdateLevel(level);
            gameManager.UpdateExp(exp, nextExp);	
        }
		key = 0;
	}
	
	private void InitNextExp()
	{
		TextAsset asset = Resources.Load("player-levelup-exp", typeof(TextAsset)) as TextAsset;
		var reader = new System.IO.StringReader(asset.text);
		
		// Only the first line of the resource is parsed, and its "playerExp" entry must convert to
		// an int array.
		var dict = Json.Read(reader.ReadLine());//convert the only line into a dictionary
		
		nextLevelExp = (int[])dict["playerExp"];		
	}
	
	private void AddExp(int value)
	{
		exp = value;
		if (exp >= nextExp)
		{
			// The save below runs after any level-ups, so it stores the leftover experience.
			setNextExp();	
		}
		
		PlayerPrefs.SetInt ("Player Exp", exp);
		gameManager.UpdateExp(exp, nextExp);
	}

	private void setNextExp()
	{
		level++;
		// Leftover experience carries over into the new level.
		exp -= nextExp;
		
		if (level >= 50)
		{
			nextExp = nextLevelExp[nextLevelExp.Length - 1];
		}
		else
		{
			nextExp = nextLevelExp[level - 1];
		}
		// save next exp
		PlayerPrefs.SetInt ("Player NextExp", nextExp);
		PlayerPrefs.SetInt ("Player Level", level);
		
		playerHealth.Levelup();
		gameManager.UpdateLevel(level);
		gameManager.ShowLevelUpNotification(level);
		
		// Excess experience can pass the next threshold too, so this repeats. For example, with
		// thresholds 1000 and 1500 and Exp set to 2500 at level 1: level 2 leaves 1500, which
		// reaches 1500, so the player reaches level 3 with 0 experience.
		if (exp >= nextExp)
		{
			setNextExp();	
		}
	}

	
	
	// for test
	public void ResetAllStat()
	{
		exp = 0;
		nextExp = 1000;
		PlayerPrefs.SetInt("Player Exp",0);
		PlayerPrefs.SetInt("Player NextExp",1000);
		gameManager.UpdateExp(0, 1000);
		
		
		level = 1;
		PlayerPrefs.SetInt("Player Level",1);
		gameManager.UpdateLevel(1);
		
		PlayerPrefs.SetInt(starPrefName, 0);
		gameManager.UpdateStar(0);
		
		PlayerPrefs.SetInt("Player Gold", 0);
		gameManager.UpdateGold (0);
		// Adds the negative of the current count, which brings it to zero.
		GlobalGameData.instance.AddGCube(-GlobalGameData.instance.GCube, false);
	}
	
	public int GetObtainedKey()
	{
		return key;	
	}
	
	public void ObtainKey()
	{
		gameManager.SetActiveNextKeyImage(true);
		key++;
	}
    
	public void ResetKey()
	{
		gameManager.SetActiveNextKeyImage(false);
		key = 0;
	}
}
