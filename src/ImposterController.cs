/*
 * A component that only stores two GameObject references and a distance, 10 by default.
 */
using UnityEngine;

public class ImposterController : MonoBehaviour
{
    public GameObject realModel;
    public GameObject imposter;
    public float distanceThreshold = 10f;
}
