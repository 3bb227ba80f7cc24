/*
 * Keeps one of several objects visible, gated by a per-object flag. SelectObj shows the chosen
 * object only when its forceActive flag is true, and hides all others. InitAwake fills every flag
 * with ForceActive and hides all objects. InitStart then selects StartIndex if it is in range.
 */
using UnityEngine;

// 여러개의 오브젝트 중 하나를 켜고, 나머지는 끄는 역할

public class UIToggleObject : MonoBehaviour {
    public GameObject[] objs;
    bool[] forceActive;

	public bool ForceActive = false;

	public int StartIndex = -1;

    public Color[] colors;


    public void InitAwake(){
		forceActive = new bool[objs.Length];


		for(int i=0; i<forceActive.Length; i++){
			forceActive[i] = ForceActive;
		}
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(false);
        }
    }

	public void InitStart(){
		if(StartIndex>=0 && StartIndex<objs.Length){
			SelectObj(StartIndex);

		}
		
	}


    public void SelectObj(int id)
    {
        if (id >= objs.Length)
            return;

        for (int i = 0; i < objs.Length; i++)
        {
            // When the chosen object's flag is false, nothing is shown. For example, SelectObj(1)
            // hides everything until ForceActiveObj(1, true) or ForceObjAll(true) sets that flag.
            if (i == id && forceActive[id])
                objs[i].SetActive(true);
            else 
                objs[i].SetActive(false);
        }
    }

    public void ForceActiveObj(int id, bool active) {
        if (id >= objs.Length)
            return;

        objs[id].SetActive(active);
        forceActive[id] = active;

    }

    public void ForceActiveObjAll(bool active) {
        for (int i = 0; i < objs.Length; i++) {
            objs[i].SetActive(active);
            forceActive[i] = active;
        }
    }
    /// <summary>
    /// Changes only the flags; visibility waits for the next SelectObj.
    /// </summary>
    public void ForceObjAll(bool active) {
        for (int i = 0; i < objs.Length; i++) {
            forceActive[i] = active;
        }
    }
    public void SetActiveAll(bool active) {
        for (int i = 0; i < objs.Length; i++) {
            objs[i].SetActive(active);
        }
    }

}
