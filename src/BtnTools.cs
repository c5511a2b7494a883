/*
 * Builds two public lookups from the serialized up and down GameObject arrays, keyed by each
 * object's name, when Start runs.
 */
using System.Collections.Generic;
using UnityEngine;
public class BtnTools : MonoBehaviour
{
    [SerializeField]
    private GameObject[] up, down;

    public Dictionary<string, GameObject> tmpUP = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> tmpDown = new Dictionary<string, GameObject>();
    void Start()
    {
        InitTmp();
    }
    public void InitTmp()
    {
        tmpUP.Clear();
        foreach (GameObject item in up)
        {
            // Dictionary.Add throws on a repeated name, so names within each array must differ;
            // clearing first lets InitTmp run again.
            tmpUP.Add(item.name, item);
        }
        tmpDown.Clear();
        foreach (GameObject item in down)
        {
            tmpDown.Add(item.name, item);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
