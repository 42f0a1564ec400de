// A plain stand-in for TextMeshPro's TMP_Text.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}
