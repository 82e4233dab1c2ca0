// Stand-in written for this project: not Unity or TextMeshPro, only the scenes and text that the
// scripts and the scene files call; a text that changes is printed.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.scenes.FindIndex(s => s.name == sceneName));

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.current].name, buildIndex = Engine.current };
    }
}

namespace UnityEngine.UI
{
    /// <summary>Empty: the scripts only name this namespace.</summary>
    public class Button
    {
    }
}

namespace TMPro
{
    /// <summary>Prints the text each time it changes.</summary>
    public class TMP_Text : Component
    {
        string current;

        public string text
        {
            get => current;
            set
            {
                if (current != value)
                    Engine.Print($"{gameObject.name} text: {value}");
                current = value;
            }
        }

        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
