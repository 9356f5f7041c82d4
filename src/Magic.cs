/*
 * Spawns the explosion prefab on every collision, placed 0.45 units behind this object along world
 * z, unrotated.
 */
using UnityEngine;

public class Magic : MonoBehaviour 
{
    public GameObject mg_ExplodeEffect;
    private Vector3 mv_offsetValue;

    void Start()
    {
        mv_offsetValue = new Vector3(0f, 0f, 0.45f);
    }

    void OnCollisionEnter(Collision _col)
    {
        Instantiate(mg_ExplodeEffect, transform.position - mv_offsetValue, Quaternion.identity);
    }
}
