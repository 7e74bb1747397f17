/*
 * An empty Unity component class with no members of its own.
 */
using UnityEngine;

public class QualityInfoFromXml : MonoBehaviour
{
}
