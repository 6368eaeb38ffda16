/*
 * Extension helpers on Unity types: setters that replace one world-position axis of a Transform,
 * matching getters, component presence checks, an animation speed setter and an in-place list
 * shuffle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Extensions {
    public static void SetX(this Transform t, float newX) {
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }
    public static void SetY(this Transform t, float newY) {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    public static void SetZ(this Transform t, float newZ) {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static float GetX(this Transform t) {
        return t.position.x;
    }
    public static float GetY(this Transform t) {
        return t.position.y;
    }
    public static float GetZ(this Transform t) {
        return t.position.z;
    }

    public static bool HasRigidbody(this GameObject gobj) {
        return gobj.GetComponent<Rigidbody>() != null;
    }

    public static bool HasAnimation(this GameObject gobj) {
        return gobj.GetComponent<Animation>() != null;
    }
    
    public static void SetSpeed(this Animation anim, float newSpeed) {
        // Changes only the state of the default clip, so anim.clip must be assigned.
        anim[anim.clip.name].speed = newSpeed;
    }

    /// <summary>
    /// Fisher–Yates shuffle: n walks down from the end, and each slot is swapped with a random
    /// index in [0, n], which gives every order equal chance for a uniform generator. Lists of 0 or
    /// 1 items are left as they are.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list) {
        System.Random rng = new System.Random();
        int n = list.Count;
        while(n > 1) {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }


}
