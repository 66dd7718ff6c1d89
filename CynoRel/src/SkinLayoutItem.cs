/*
 * Defines the stored shape of a layout record and two serializable payload items. SkinLayoutItem
 * carries a name, script text and several byte-array blobs, with Description and DisplayName
 * attributes labelling each property. ImageItem pairs a trimmed name with image bytes and matches
 * names regardless of case; CScriptItem pairs a name with script text.
 */
using JaldeDor;
using JaldeDor.SQLDatabase;
using System;
using System.ComponentModel;

namespace CynoRel
{
    public class SkinLayoutItem : ISkinLayoutItem
    {

        [Description("Name")]
        public string Name { get; set; } = string.Empty;

        [Description("Text Script")]
        public string TextScript { get; set; } = string.Empty;

        [Description("WPF Bytes")]
        public byte[] WPFBytes { get; set; } = new byte[1];

        [Description("Class Name")]
        public string ClassName { get; set; } = string.Empty;

        [Description("C# Bytes")]
        public byte[] CSharpBytes { get; set; } = new byte[1];

        [System.ComponentModel.DisplayName("Image Collection")]
        public byte[] ImageBytes { get; set; } = new byte[1];

        [System.ComponentModel.DisplayName("Script Collection")]
        public byte[] CScriptBytes { get; set; } = new byte[1];
    }

    [Serializable]
    public class ImageItem : NNViewModel.Converters.IImageItem
    {
        /// <summary>
        /// Trims the name on the way in, so a null name throws here.
        /// </summary>
        public ImageItem(string name, byte[] image)
        {
            Name = name.Trim();
            ImageBytes = image;
        }

        public string Name { get; set; }
        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// Compares both names upper-cased and trimmed, so " Logo" matches "LOGO "; a null argument
        /// throws.
        /// </summary>
        public bool Equals(string name)
        {
            return name.ToUpper().Trim().Equals(Name.ToUpper().Trim());
        }
    }

    [Serializable]
    public class CScriptItem
    {
        public CScriptItem(string name, string cScript)
        {
            Name = name;
            CScript = cScript;
        }

        public string Name { get; set; }
        public string CScript { get; set; }
    }
}
