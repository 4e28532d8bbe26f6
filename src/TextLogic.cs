using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// The panels' texts in the current language, from Resources/texts: a key, then one column a
    /// language in TextLanguage's order, tab separated.
    /// </summary>
    public class TextLogic : BaseMonoBehaviour
    {
        public static TextLogic instance = null;

        [HideInInspector]
        public TextLanguage currentLanguage;

        private Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

        private void Awake()
        {
            instance = this;
            foreach (string line in Resources.Load<TextAsset>("texts").text.Split('\n'))
            {
                string[] columns = line.TrimEnd('\r').Split('\t');
                this.texts[columns[0]] = columns;
            }
            this.currentLanguage = SaveData.GetSettingsData().language;
        }

        public void ChangeLanguage(TextLanguage language)
        {
            this.currentLanguage = language;
        }

        public string GetText(string key)
        {
            return this.texts[key][1 + (int)this.currentLanguage];
        }
    }
}
