/*
 * Serializable records for localized text. Each entry holds one region's text and optional label
 * layout, entries are grouped under a key, and a list of keyed groups forms the JSON root.
 */
using UnityEngine;
using System.Collections.Generic;

    [System.Serializable]
    public class LocalizationTextData
    {

        public bool customed = false;

        public string text;

        public int fontSize;

        public UILabel.Overflow overFlow;

        public int width;

        public int height;

        /// <summary>
        /// Stays -1 until a region is given through the constructor.
        /// </summary>
        public int regionID=-1;

        public LocalizationTextData(int r)
        {
            regionID = r;
        }

        public LocalizationTextData()
        {
            
        }

        /// <summary>
        /// Marks the entry customed and copies the label's current overflow, size and font size.
        /// The size values are truncated to int.
        /// </summary>
        public void Set(UILabel label)
        {
            customed = true;
            overFlow = label.overflowMethod;
            width = (int)label.localSize.x;
            height = (int)label.localSize.y;

            fontSize = label.fontSize;
        }
    }

    [System.Serializable]
    public class LocalizationData
    {

        public string key;

        public List<LocalizationTextData> datas = new List<LocalizationTextData>();
    }

    [System.Serializable]
    public class LocalizationJsonData
    {
        public List<LocalizationData> language = new List<LocalizationData>();
    }
