/*
 * Recycles a ground tile in a vertically scrolling scene. Each physics step checks whether the
 * tile has fallen far enough below the camera. If it has, the tile moves above the view,
 * increments phase, and swaps its path decoration for a randomly picked, randomly mirrored copy
 * from paths. Start must run first, because it caches the camera's orthographic half-height used
 * in that check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GroundBehaviour : MonoBehaviour
{
    public List<GameObject> paths = new List<GameObject>();
    public List<GameObject> blobs = new List<GameObject>();
    public Material dirtMaterial;
    public int phase = 0;
    private Color color;
    private float screenHeight;
    public List<Color> colors = new List<Color>();
    // Use this for initialization
    void Start()
    {
        color = GetComponent<Renderer>().sharedMaterial.color;
        screenHeight = Camera.main.orthographicSize;
    }

    void makePath()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        int index = UnityEngine.Random.Range(0, paths.Count);
        GameObject path = Instantiate(paths[index], transform.position - Vector3.forward, Quaternion.LookRotation(Vector3.up)) as GameObject;
        path.transform.localScale = new Vector3(3, 3, 3);
        float flip = UnityEngine.Random.Range(-1.0f, 1.0f);
        if (flip < 0)
        {
            path.transform.Rotate(0, 180, 0);
        }
        foreach (Transform child in path.transform)
        {
            child.GetComponent<Renderer>().material = dirtMaterial;
        }
        path.transform.parent = transform;
    }

    void FixedUpdate()
    {
        // With orthographicSize 5 the tile moves once its y is more than 15 below the camera's y,
        // and it lands 20 above it.
        if (transform.position.y + screenHeight * 2 < Camera.main.transform.position.y - screenHeight)
        {
            phase += 1;
            transform.SetY(Camera.main.transform.position.y + screenHeight * 4);

            makePath();
        }
    }
    void Update()
    {
    }
}
