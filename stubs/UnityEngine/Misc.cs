// Stand-in for UnityEngine.AI's NavMeshPath and UnityEngine.UI's Button (the engine can't be
// had): plain objects; NavMesh fills the path, and the game only names Button.
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; set; } = new Vector3[0];
        public NavMeshPathStatus status { get; set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { corners = new Vector3[0]; }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour { }
}
