// Plain stand-in for the ExtrudedMeshTrail script, which only PaintVertices1 names as a type.
using UnityEngine;

public class ExtrudedMeshTrail : MonoBehaviour
{
}
