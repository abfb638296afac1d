namespace UnityEditor.XCodeEditor.AdsLib
{
    /// <summary>
    /// Base of the build phases of an Xcode target.
    /// </summary>
    public class PBXBuildPhase : PBXObject
    {
        public PBXBuildPhase( string guid, PBXDictionary dictionary ) : base( guid, dictionary )
        {
        }
    }
}
