/*
 * Builds a random enemy pattern resource name from the stage, level and room, then reads that file
 * as JSON lines to fill an EnemyProvider. The first line holds the total count. Each later line
 * holds an enemy's name, number and duration as strings.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour {

    RoomManager roomManager;
    
    public int totalRoom = 20;
    public int totalPatternList = 5;

    // Probability of the pattern
    int[] ProbBaseArray = new int[9] {2, 3, 5, 15, 50, 15, 5, 3, 2};

	void Awake () {
        roomManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<RoomManager>();
        if (roomManager == null)
        {
            Debug.Log("[MissionManager] roomManager is null");
        }
	}
	
    /// <summary>
    /// This maps the room to a band from 0 up to totalPatternList. For example, room 8 of 20 with 5
    /// patterns gives 8/20*5 = 2. roomNumber must stay below totalRoom so that startPos stays
    /// between 0 and 4.
    /// </summary>
    int FindPatternIndex(int roomNumber)
    {
        return (int)((float)roomNumber / (float)totalRoom * totalPatternList);
    }

    /// <summary>
    /// The pivot runs from 1 to 99, and each weight in the window is subtracted from it until the
    /// pivot drops below 1. For example, startPos 2 covers 5,15,50,15,5, which sum to 90, so a
    /// pivot above 90 returns -1.
    /// </summary>
    int FindListIndex(int startPos)
    {
        int totalPivot = Random.Range(1, 100);

        for (int i = startPos; i < totalPatternList + startPos; i++)
        {
            totalPivot -= ProbBaseArray[i];
            if (totalPivot < 1)
            {
                return i;
            }
        }
        return -1;
    }

    string RandomEnemyPattern(int stage, int level, int roomNumber)
    {
        string LoadedFile;

        LoadedFile = "ep-";
        LoadedFile += stage.ToString("000");
        LoadedFile += "-" + level.ToString("000");
        int patternIndex = FindPatternIndex(roomNumber);
        int startPos = totalPatternList - 1 - patternIndex;
        int listIndex = FindListIndex(startPos);
        // The fallback patternIndex+1 is the window's centre entry, which holds the 50 weight. For
        // example, with patternIndex 2 it gives 3. A hit is also made one-based, so names run 001
        // to 005.
        if (listIndex < 0)
        {
            listIndex = patternIndex + 1;
        } else
        {
            listIndex -= startPos;
            listIndex++;
        }
        LoadedFile += "-" + listIndex.ToString("000");
        Debug.Log (LoadedFile + ", " + roomNumber);
        return LoadedFile;
    }

    public void InitEnemyProvider(EnemyProvider enemyProvider, int stage, int level, int roomNumber) {
        string patternfile;
        patternfile = "EnemyPattern/";
        patternfile += RandomEnemyPattern(stage, level, roomNumber);
        TextAsset textAsset = null;
        int totalEnemyNum;
        Dictionary<string, object> dict;
        string enemyName;
        int number;
        float duration;
        textAsset = (Resources.Load(patternfile, typeof(TextAsset)) as TextAsset);
        // If Resources.Load finds no asset, textAsset is null here.
        StringReader reader = new StringReader(textAsset.text);
        string s = reader.ReadLine();
        dict = Json.Read(s);
        totalEnemyNum = System.Int32.Parse((string)dict["totalNum"]);
        enemyProvider.Init(totalEnemyNum);
        for (int i = 0; i < totalEnemyNum; i++)
        {
            s = reader.ReadLine();
            // If the file has fewer lines than totalNum, the provider gets fewer enemies than it
            // was initialised for.
            if (s == null)
            {
                Debug.Log("[MissionManager] can't read line");
                break;
            }

            dict = Json.Read(s);
            enemyName = ((string)dict["name"]);
            number = System.Int32.Parse((string)dict["number"]);
            duration = float.Parse((string)dict["duration"]);
            enemyProvider.AddEnemy(enemyName, number, duration);
        }
    }

}
