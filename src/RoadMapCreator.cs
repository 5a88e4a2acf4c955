/*
 * Builds a road level from square tiles laid on a 130-unit grid. CrearWorld, run from the editor
 * menu, picks random tile prefabs within per-difficulty budgets and chains each onto the previous
 * tile's exit. It then adds start and end pieces and records every tile's name, position and
 * angle. CreatLevel rebuilds the level from those records, and Start runs it when autoCreat is set
 * and then applies the weather.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadMapCreator : MonoBehaviour
{
    public GameObject[] maps;
    public int roadNumber = 10;
    public int easyCount;
    public int mediumCount;
    public int hardCount;
    int easyCountSave;
    int mediumCountSave;
    int hardCountSave;
    public GameObject startMap;
    public GameObject endMap;

	public bool autoCreat = true;

    public int nowIndex = 0;
    public List<Vector2> mapIndex = new List<Vector2>();
    public List<Map> loadmap = new List<Map>();
    public Vector2 nowVec = Vector2.zero;
    /// <summary>
    /// Parallel lists filled by CreatOne, one entry per placed tile in placement order; CreatLevel
    /// reads them by shared index.
    /// </summary>
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;

    public Vector3 startMapPosition;
    public Vector3 endMapPosition;

    public Vector3 startMapAngle;
    public Vector3 endMapAngle;
    public float BestTime;
    public int weather;
    void Start()
    {
		if (autoCreat)
		{
			CreatLevel ();
		}

        // Only weather values 0, 1 and 2 change the scene; any other value leaves it as it is.
        if(weather == 0)
        {
            FindObjectOfType<SceneChanger>().SetNormal();
        }

        if (weather == 1)
        {
            FindObjectOfType<SceneChanger>().SetSmallSnow();
        }

        if (weather == 2)
        {
            FindObjectOfType<SceneChanger>().SetBigSnow();
        }
    }

	[ContextMenu ("保存关卡")]
	void SaveLevel()
	{

	}

	[ContextMenu ("加载关卡")]
	void LoadLevel()
	{
		CreatLevel ();
	}

	/// <summary>
	/// 创建关卡
	/// </summary>
	public void CreatLevel()
	{
		// Every prefab whose name equals a recorded name is instantiated, so two prefabs sharing a
		// name would both be placed at that spot.
		for (int i = 0; i < mapsName.Count; i++)
		{
			for (int j = 0; j < maps.Length; j++)
			{
				if (mapsName [i] == maps [j].name) 
				{
					GameObject tempMap = (GameObject)Instantiate (maps [j], mapsPosition [i], Quaternion.Euler(mapsAnlge[i]));
					tempMap.transform.parent = transform;
				}
			}
		}

		GameObject temp = (GameObject)GameObject.Instantiate (startMap, startMapPosition, Quaternion.Euler (startMapAngle));
		temp.transform.parent = transform;
		temp = (GameObject)GameObject.Instantiate (endMap, endMapPosition, Quaternion.Euler (endMapAngle));
		temp.transform.parent = transform;
	}

	[ContextMenu("CreatMap")]
    void CrearWorld()
    {
        Clear();
        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;
        // CreatOne stops each count at zero and never makes it negative, so this cap of 1000
        // attempts is what ends the loop.
        int safeCountMax = 1000;
        while(easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave >=0)
        {
            this.CreatOne();
            safeCountMax--;
            if (safeCountMax <= 0)
                break;
        }
        Transform nowFather = transform;     
        // The start piece sits at the origin and goes first in loadmap, one grid step behind the
        // first tile, which CreatOne places at (0, 130).
        Map tempMap = ((GameObject)GameObject.Instantiate(startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        loadmap.Insert(0, tempMap);
        tempMap.transform.parent = nowFather;

        startMapPosition = tempMap.transform.position;
        startMapAngle = tempMap.transform.eulerAngles;
        // The end piece goes one step past the last tile's exit; if no tile was placed, the last
        // entry is the start piece itself.
        nowVec += loadmap[loadmap.Count -1].outMapVec;
        tempMap = ((GameObject)GameObject.Instantiate(endMap, new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        // Turns the end piece to face the incoming road: exit +x gives 270 degrees, -x gives 90,
        // +y gives 180 and -y gives 0.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0,90 * 3,0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 90 * 1, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 90 * 2, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 90 * 0, 0);
        }
        loadmap.Add(tempMap);
        tempMap.transform.parent = nowFather;

        endMapPosition = tempMap.transform.position;
        endMapAngle = tempMap.transform.eulerAngles;

        // Allows 13 seconds per placed tile, so 10 tiles give a BestTime of 130.
        BestTime = mapsName.Count * 13;
    }

    void Clear()
    {
        nowIndex = 0;
        nowVec = Vector2.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            // DestroyImmediate lets the clear work from the editor context menu outside play mode.
            if (loadmap[i] != null)
                DestroyImmediate(loadmap[i].gameObject);
        }
        mapIndex.Clear();
        loadmap.Clear();

        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }

    void CreatOne()
    {
        int index = Random.Range(0, maps.Length);
        // A pick spends one from the budget of the difficulty it is flagged with; when that budget
        // is empty the attempt returns without placing anything.
        if (maps[index].GetComponent<Map>().easy)
        {
            if (easyCountSave > 0)
                easyCountSave--;
            else
                return;
        }
        
        if (maps[index].GetComponent<Map>().medium)
        {
            if (mediumCountSave > 0)
                mediumCountSave--;
            else
                return;
        }
        if (maps[index].GetComponent<Map>().hard)
        {
            if (hardCountSave > 0)
                hardCountSave--;
            else
                return;
        }

        Vector2 nowInVec;
        // The first tile enters heading +y; later tiles enter along the outMapVec the previous
        // tile holds after its ChooseRotateRandom call.
        if (nowIndex == 0)
        {
            nowInVec = new Vector2(0, 1);
        }
        else
        {
            nowInVec = loadmap[loadmap.Count - 1].outMapVec;
        }

        nowVec += nowInVec;
        Transform nowFather = transform;
        Map newMap = ((GameObject)GameObject.Instantiate(maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0,0,0))).GetComponent<Map>();
        newMap.gameObject.name = maps[index].name;
        newMap.ChooseRotateRandom(nowInVec);
        newMap.transform.parent = nowFather;

        loadmap.Add(newMap);
        mapIndex.Add(nowVec);

        mapsName.Add(newMap.gameObject.name);
        mapsPosition.Add(newMap.transform.position);
        mapsAnlge.Add(newMap.transform.eulerAngles);
        nowIndex++;
    }
}
