/*
 * Enemy spawner placed as a room object. It serializes through ObjectInfo, and its IObjectControl
 * calls run or stop a coroutine named MakeEnemy. RoomManager comes from the GameManager object in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : ObjectInfo, IObjectControl
{
    private float spawnTime;

    public float minSpawnTime = 2f; //최소 몬스터 생성 간격 (단위 = second)
    public float maxSpawnTime = 5f; //최대 몬스터 생성 간격 (단위 = second)

    public bool randomPos = true;   //몬스터 생성 위치 랜덤 여부
    public GameObject[] enemyObject;    //생성할 몬스터 객체

    public int count = 10;

    private GameObject newEnemy;    //새로 생성되는 몬스터
    private IObjectControl newEnemyControl;

    private GameObject gameManagerObject;
    private RoomManager roomManager;

    void Awake()
    {
        gameManagerObject = GameObject.FindWithTag("GameManager");
        roomManager = gameManagerObject.GetComponent<RoomManager>();
        if (roomManager == null)
        {
            Debug.Log("no room manager");
        }
    }

    public override string GetInfo()
    {
        string info = base.GetInfo();
        // The base JSON is parsed and written back without changes here.
        Dictionary<string, object> dicInfo = Json.Read(info);
        return Json.Write(dicInfo);
    }

    public override void SetInfo(Dictionary<string, object> dicInfo, Vector3 basePos)
    {
        base.SetInfo(dicInfo, basePos);
    }

    public void StartObject()
    {
        StartCoroutine("MakeEnemy");
    }

    public void StopObject()
    {
        // StopCoroutine with a string only stops coroutines started by the same name, which
        // matches StartObject.
        StopCoroutine("MakeEnemy");
    }
}
