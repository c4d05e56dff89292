// Stand-in for UnityEngine.UI's Button and Text: named by the game, not driven by anything here.
namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}

	public class Text : MonoBehaviour
	{
	}
}
