/*
 * Adds no members; its class name lets PBXDictionary<T> pick out PBXFrameworksBuildPhase entries
 * by isa.
 */
namespace UnityEditor.XCodeEditor.AdsLib
{
    public class PBXFrameworksBuildPhase : PBXBuildPhase
    {
        public PBXFrameworksBuildPhase( string guid, PBXDictionary dictionary ) : base( guid, dictionary )
        {
        }
    }
}
