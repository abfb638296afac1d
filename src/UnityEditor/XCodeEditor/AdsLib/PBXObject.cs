namespace UnityEditor.XCodeEditor.AdsLib
{
    /// <summary>
    /// An entry of the Xcode project's objects: its guid and its own dictionary.
    /// </summary>
    public class PBXObject
    {
        public string guid { get; private set; }
        public PBXDictionary data { get; private set; }

        public PBXObject( string guid, PBXDictionary dictionary )
        {
            this.guid = guid;
            this.data = dictionary;
        }
    }
}
