// Stand-in for Unity's UI package (UnityEngine.UI): a label's text and an input field's text.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}

public class InputField : Component
{
    public string text = "";
}
