/*
 * Scatters star prefabs over the menu background once, at start. It walks a grid of 200-unit cells
 * from -1800 to 1800 in x and -2500 to 2500 in y. For each cell not skipped by the first chance
 * test, it places one to three random star prefabs at random points near the cell, each on a
 * random depth layer.
 */
using System;
using UnityEngine;

public class VSMainMenuBackground : MonoBehaviour
{
    public GameObject[] starType;
	void Start ()
    {
        var left = -1800;
        var right = 1800;
        var top = -2500;
        var bottom = 2500;
        for (float i = left; i < right; i += 200)
        {
            for (float j = top; j < bottom; j += 200)
            {
                // A cell is skipped when Test(90) passes; otherwise it gets stars.
                if (CibaProbability.New().Test(90)) continue;
                var count = 0;
                var prob = CibaProbability.New();
                // The second test is reached only when the first fails, so the count is 3, 2 or 1
                // in that order of checks.
                if (prob.Test(25))
                {
                    count = 3;
                }
                else if (prob.Test(35))
                {
                    count = 2;
                }
                else
                {
                    count = 1;
                }
                while (count > 0)
                {
                    count--;
                    var go = starType[UnityEngine.Random.Range(0, starType.Length)];
                    // The float range spans 1000 units, from 400 below to 600 above the cell's
                    // corner. Neighbouring cells' stars therefore overlap.
                    var x = UnityEngine.Random.Range(i - 400, i + 600);
                    var y = UnityEngine.Random.Range(j - 400, j + 600);
                    var o = Instantiate(go);
                    o.transform.SetParent(transform);
                    o.transform.position = new Vector3(x, y, transform.position.z);
                    // The integer Range excludes its maximum, so the layer is 0, 1 or 2.
                    o.GetComponent<VSStar>().SetDepthLayer(UnityEngine.Random.Range(0, 3));
                }
            }
        }
	}
}
