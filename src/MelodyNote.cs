/*
 * Plain data record for one note: its id, track, start time and length, plus the colliders and
 * game objects used to draw it and test hits against it. Neither constructor sets the collider or
 * sub-object fields, so those stay null until other code fills them.
 */
using UnityEngine;

public class MelodyNote 
{
    public int id;
    public int track;           // Note track
    public double start;        // Note Position
    public double duration;

    public int key;             // Old Notation - key;
    public char press;          // Old Notation - toPress

    public AABB2 boxCollider;
    public GameObject mainGameObject; 

    public int numSubColliders;
    public AABB2[] subColliders;                 // array of colliders        
    public GameObject[] subGameObjects;
    public float[] subGameObjectHealths;
    public bool[] subGameObjectIsCulledFlags;

    public MelodyNote()
    {
        id = 0;
        track = 0;
        start = 0;
        duration = 0;
        key = 0;
        // The default key character is 'z', not an empty value.
        press = 'z';
    }
    public MelodyNote(int _id, int _track, double _start, double _duration, int _key, char _press)
    {
        id = _id;
        track = _track;
        start = _start;
        duration = _duration;
        key = _key;
        press = _press;
    }
}
