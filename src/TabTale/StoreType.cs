/*
 * Store identifiers with one instance per name. NameToType returns the registered instance for a
 * name, or creates and registers it on first use, so instances can be compared by reference.
 * Stores lists every name registered so far. CurrentStoreType chooses between Google and iOS by
 * platform.
 */
namespace TabTale
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;


	public sealed class StoreType
	{
		/// <summary>
		/// Must stay declared above the static fields: their initializers run in text order and
		/// call NameToType, which needs this dictionary.
		/// </summary>
		private static IDictionary<string, StoreType> s_nameToType = new Dictionary<string, StoreType>();

		public static readonly StoreType All = NameToType("all");

		public static readonly StoreType Amazon = NameToType("amazon");
		public static readonly StoreType Google = NameToType("google");
		public static readonly StoreType iOS = NameToType("ios");

		private readonly string _storeName;

		private StoreType(String name)
		{
			_storeName = name;
		}
		public override string ToString()
		{
			return _storeName;
		}

		public string Name
		{
			get { return _storeName; }
		}

		public static ICollection<StoreType> Stores
		{
			get
			{
				return s_nameToType.Values;
			}

		}

		public static StoreType NameToType (string name)
		{
			StoreType st;
			if (s_nameToType.TryGetValue(name, out st)) {
				return st;
			}
				
			st = new StoreType(name);
			s_nameToType[name] = st;
			return st;
		}

		public static String CurrentStoreName() {
			return CurrentStoreType().Name;

		}

		public static StoreType CurrentStoreType() {
			// Every platform other than Android, the editor included, yields iOS; this method
			// never returns Amazon or All.
			if (Application.platform == RuntimePlatform.Android) {
				return  Google;
			} 
			else {
				return iOS;
			}
		}


	}

}
