/*
 * Keeps reusable pools of map icons and UI items, with the pooled objects' child components cached
 * in parallel lists. Each cached component shares its object's index. iGetPoolNum hands out the
 * first inactive object or creates a new one, while indexPoolNum hands out objects in order using
 * the index cursor. Callers set iSetPoolType first to choose which caches a new object fills.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pooling System
/// </summary>
public class POL : MonoBehaviour {

    public int index;

    public int iSetPoolType;

    public List<GameObject> poolArmyIcon;
    public List<GameObject> poolCityIcon;
    public List<GameObject> poolCountryInfoItem;
    public List<GameObject> poolCountryInfoItemAI;
    public List<GameObject> poolSituationItem;
    public List<GameObject> poolArmamentItem;

    public List<SpriteRenderer> poolArmyDotSpriteR;
    public List<SpriteRenderer> poolArmyArmamentSpriteR;
    public List<SpriteRenderer> poolArmyFlagSpriteR;
    public List<TextMesh> poolArmyNaneSpriteR;
    public List<SpriteRenderer> poolCityDotSpriteR;
    public List<SpriteRenderer> poolCityFlagSpriteR;
    public List<TextMesh> poolCityNaneSpriteR;
    public List<RectTransform> poolSituationItemyRectT;
    public List<UnityEngine.UI.Image> poolSituationItemyImage;
    public List<UnityEngine.UI.Text> poolSituationItemyName;

    /// <summary>
    /// Returns the index of the first inactive object after activating it. If every object is
    /// active, it instantiates the prefab unparented, appends it and returns the new last index.
    /// </summary>
    public int iGetPoolNum(List<GameObject> poolGo, GameObject goPre)
    {
        int t = 0;
        for (int i=0; i<poolGo.Count;i++)
        {
            if(poolGo[i].activeInHierarchy==false)
            {
                t = 1;
                poolGo[i].SetActive(true);
                return i;
            }
        }
        if(t==0)
        {
            GameObject g = GameObject.Instantiate(goPre);
            poolGo.Add(g);
            int num=poolGo.Count-1;

            // The new object's children are cached under that same index. Army icons use children
            // 1, 2, 3 and 5, and city icons use 1, 3 and 4. A type other than 1 or 2 caches
            // nothing.
            switch (iSetPoolType)
            {
                case 1:
                    poolArmyDotSpriteR.Add(poolGo[num].transform.GetChild(1).GetComponent<SpriteRenderer>());
                    poolArmyFlagSpriteR.Add(poolGo[num].transform.GetChild(2).GetComponent<SpriteRenderer>());
                    poolArmyNaneSpriteR.Add(poolGo[num].transform.GetChild(3).GetComponent<TextMesh>());
                    poolArmyArmamentSpriteR.Add(poolGo[num].transform.GetChild(5).GetComponent<SpriteRenderer>());
                    break;
                case 2:
                    poolCityFlagSpriteR.Add(poolGo[num].transform.GetChild(1).GetComponent<SpriteRenderer>());
                    poolCityNaneSpriteR.Add(poolGo[num].transform.GetChild(3).GetComponent<TextMesh>());
                    poolCityDotSpriteR.Add(poolGo[num].transform.GetChild(4).GetComponent<SpriteRenderer>());
                    break;


            }
            return num;
        }
        return 0;
    }

    /// <summary>
    /// Activates the object at the cursor when it exists, or creates a new one there. Only type 3
    /// caches situation item components for new objects.
    /// </summary>
    public void indexPoolNum(List<GameObject> poolGo, GameObject goPre)
    {
        if (index < poolGo.Count)
        {
            poolGo[index].SetActive(true);
        }
        else
        {
            GameObject g = GameObject.Instantiate(goPre);
            poolGo.Add(g);
            switch (iSetPoolType)
            {
                case 3:
                    poolSituationItemyRectT.Add(poolGo[index].GetComponent<RectTransform>());
                    poolSituationItemyImage.Add(poolGo[index].GetComponent<UnityEngine.UI.Image>());
                    poolSituationItemyName.Add(poolGo[index].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>());
                    break;

            }
        }
        // The cursor only moves forward here, so each call hands out the next position.
        index++;
    }
}
