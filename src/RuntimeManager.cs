using UnityEngine;

// Named only as the type of PaintVertices.runner.
public class RuntimeManager : MonoBehaviour {
}
