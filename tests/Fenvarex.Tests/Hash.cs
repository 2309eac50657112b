using System.Collections.Generic;

namespace Fenvarex.Tests
{
	/// Minimal Dictionary-backed resource table, as a game supplies to ResourceManager.RegisterHash.
	public sealed class Hash : EffectSystem.HashInterface
	{
		public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
		/// <summary>
		/// Adding an existing name replaces its value instead of throwing.
		/// </summary>
		public void Add(string name, object value) { Items[name] = value; }
		public void Erase(string name) { Items.Remove(name); }
		public void Clear() { Items.Clear(); }
		public bool IsExist(string name) { return Items.ContainsKey(name); }
		/// <summary>
		/// An unknown name gives back default_value.
		/// </summary>
		public object Value(string name, object default_value) { return Items.TryGetValue(name, out var v) ? v : default_value; }
	}
}
