// Stand-in for TextMeshPro (TMPro): a label in the world and its text.
namespace TMPro;

public class TextMeshPro : UnityEngine.Component
{
    public string text = "";
}
