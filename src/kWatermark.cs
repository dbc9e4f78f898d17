/*
 * An empty script that, while enabled, counts among the GUI parts shown.
 */
using System;
using UnityEngine;

[Serializable]
public class kWatermark : MonoBehaviour
{
}
