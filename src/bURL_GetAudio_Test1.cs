/*
 * Declares an empty MonoBehaviour with no fields and no callbacks.
 */
using UnityEngine;

public class bURL_GetAudio_Test1 : MonoBehaviour {
}
