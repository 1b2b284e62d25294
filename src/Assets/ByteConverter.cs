/*
 * Declares an empty serializable component with no fields or methods.
 */
using UnityEngine;
using System;


[Serializable]
public class ByteConverter : MonoBehaviour{
}
