/*
 * Provides string-keyed dictionaries for Xcode project objects. The untyped one holds raw parsed
 * values, and the typed one builds objects of a given PBXObject subclass from untyped entries
 * whose isa field names that subclass.
 */
using System;
using System.Collections.Generic;

namespace UnityEditor.XCodeEditor.AdsLib
{
    public class PBXDictionary : Dictionary<string, object>
    {
        public PBXDictionary()
        {
        }

        /// <summary>
        /// Uses Add, so a key already present throws and leaves earlier entries in place.
        /// </summary>
        public void Append( PBXDictionary dictionary )
        {
            foreach( KeyValuePair< string, object > item in dictionary )
            {
                this.Add( item.Key, item.Value );
            }
        }

        public void Append< T >( PBXDictionary< T > dictionary ) where T : PBXObject
        {
            foreach( KeyValuePair< string, T > item in dictionary )
            {
                this.Add( item.Key, item.Value );
            }
        }
    }

    public class PBXDictionary<T> : Dictionary<string, T> where T : PBXObject 
    {
        public PBXDictionary()
        {
        }
        
        public PBXDictionary( PBXDictionary genericDictionary )
        {
            foreach( KeyValuePair< string, object > item in genericDictionary )
            {
				// Each value must be a PBXDictionary with an isa key or the casts throw; for T =
				// PBXSourcesBuildPhase, only entries with isa PBXSourcesBuildPhase are kept.
				if( ((string)((PBXDictionary)item.Value)["isa"]).CompareTo( typeof(T).Name ) == 0 )
                {
					// T needs a public constructor taking the key as guid and the entry
					// dictionary.
					T obj = (T)Activator.CreateInstance( typeof(T), new object[] { item.Key, (PBXDictionary)item.Value } );
					this.Add( item.Key, obj );
                }
            }
        }

        public void Add( T newObject )
        {
            this.Add( newObject.guid, newObject );
        }

        public void Append( PBXDictionary< T > dictionary )
        {
            foreach( KeyValuePair< string, T > item in dictionary )
            {
                this.Add( item.Key, item.Value );
            }
        }
    }
}
