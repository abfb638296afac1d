/*
 * Checks PBXDictionary and the typed PBXDictionary<T>, which builds typed wrappers out of a raw
 * objects dictionary by reading each entry's "isa". Entry makes a raw entry that holds only an isa
 * value.
 */
using System;
using System.Collections.Generic;
using UnityEditor.XCodeEditor.AdsLib;
using Xunit;

public class XCodeTests
{
	static PBXDictionary Entry(object _isa)
	{
		return new PBXDictionary { { "isa", _isa } };
	}

	[Fact]
	public void TypedDictionaryKeepsOnlyEntriesOfItsIsaWithTheirOwnData()
	{
		PBXDictionary objects = new PBXDictionary
		{
			{ "S1", Entry("PBXSourcesBuildPhase") },
			{ "F1", Entry("PBXFrameworksBuildPhase") },
			{ "S2", Entry("PBXSourcesBuildPhase") },
			{ "R1", Entry("PBXFileReference") }
		};
		// Only entries whose isa matches the type are kept, in insertion order S1 then S2. Each
		// wrapper carries its key as guid and the very same raw dictionary as data.
		PBXDictionary<PBXSourcesBuildPhase> sources = new PBXDictionary<PBXSourcesBuildPhase>(objects);
		Assert.Equal(new[] { "S1", "S2" }, sources.Keys);
		foreach (string guid in sources.Keys)
		{
			Assert.Equal(guid, sources[guid].guid);
			Assert.Same(objects[guid], sources[guid].data);
		}
		PBXDictionary<PBXFrameworksBuildPhase> frameworks = new PBXDictionary<PBXFrameworksBuildPhase>(objects);
		// The frameworks dictionary picks out F1 alone from the same mixed objects.
		Assert.Same(objects["F1"], Assert.Single(frameworks, p => p.Key == "F1").Value.data);
		Assert.Single(frameworks);
	}

	[Fact]
	public void AddAndAppendRefuseKeysAlreadyPresentAndIsaMustBeAString()
	{
		PBXDictionary<PBXSourcesBuildPhase> phases = new PBXDictionary<PBXSourcesBuildPhase>();
		PBXSourcesBuildPhase phase = new PBXSourcesBuildPhase("S1", Entry("PBXSourcesBuildPhase"));
		phases.Add(phase);
		Assert.Same(phase, phases["S1"]);
		// Adding a second wrapper with an existing guid throws, as Dictionary.Add does.
		Assert.Throws<ArgumentException>(() => phases.Add(new PBXSourcesBuildPhase("S1", new PBXDictionary())));

		PBXDictionary target = new PBXDictionary { { "b", 0 } };
		// Appended keys follow the existing ones, giving the order b, a, c.
		target.Append(new PBXDictionary { { "a", 1 }, { "c", 2 } });
		Assert.Equal(new Dictionary<string, object> { { "b", 0 }, { "a", 1 }, { "c", 2 } }, target);
		// Append is not all-or-nothing: "d" is added before the clash on "a" throws, and "a" keeps
		// its old value 1.
		Assert.Throws<ArgumentException>(() => target.Append(new PBXDictionary { { "d", 3 }, { "a", 4 } }));
		Assert.Equal(3, target["d"]);
		Assert.Equal(1, target["a"]);

		// An entry with no "isa" key throws KeyNotFoundException, and an isa that is not a string
		// throws InvalidCastException.
		Assert.Throws<KeyNotFoundException>(() => new PBXDictionary<PBXSourcesBuildPhase>(new PBXDictionary { { "S", new PBXDictionary() } }));
		Assert.Throws<InvalidCastException>(() => new PBXDictionary<PBXSourcesBuildPhase>(new PBXDictionary { { "S", Entry(5) } }));
	}
}
