// Stand-in for TextMeshPro: TextMeshProUGUI and TMP_Dropdown.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        int current;
        public List<string> options = new List<string>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value { get => current; set => onValueChanged.Change(ref current, value); }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options);

        // The caption is drawn by the renderer, which is not rebuilt.
        public void RefreshShownValue() { }
    }
}
