// Stands in for the Unity engine's TextMeshPro: a dropdown of text options. Setting value to
// another option invokes onValueChanged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Dropdown : Component
    {
        private int selected;
        public List<string> options = new();
        public UnityEvent<int> onValueChanged = new();

        public int value
        {
            get => selected;
            set
            {
                value = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                if (value == selected)
                    return;
                selected = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options);
        }
    }
}
