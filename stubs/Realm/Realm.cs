// Stand-in for the Realm database (namespace Realms): managed objects are kept in memory per type, the
// same instances for every query; each Write is saved to the configuration's file as JSON, so the data
// survives a restart. Only the members PrayerJourney calls.
using System.Collections;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Realms;

public class Realm
{
	static readonly JsonSerializerOptions Json = new()
	{
		PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
		TypeInfoResolver = new DefaultJsonTypeInfoResolver
		{
			Modifiers = { type => { foreach (var p in type.Properties.Where(p => p.AttributeProvider?.IsDefined(typeof(IgnoredAttribute), true) == true).ToList()) type.Properties.Remove(p); } },
		},
	};

	readonly RealmConfiguration _config;
	readonly JsonObject _stored;
	readonly Dictionary<Type, List<IRealmObjectBase>> _objects = new();

	Realm(RealmConfiguration config)
	{
		_config = config;
		var file = File.Exists(config.DatabasePath) ? JsonNode.Parse(File.ReadAllText(config.DatabasePath))!.AsObject() : null;
		_stored = file?["Types"]?.AsObject() ?? new JsonObject();
		var version = file?["SchemaVersion"]?.GetValue<ulong>() ?? config.SchemaVersion;
		if (version < config.SchemaVersion)
			Write(() => config.MigrationCallback?.Invoke(new Migration(this, this), version));
	}

	/// <summary>Opens the database file the configuration names (read from disk at each call).</summary>
	public static Realm GetInstance(RealmConfiguration config) => new(config);

	/// <summary>Runs the changes, then saves the whole database to its file.</summary>
	public void Write(Action action)
	{
		action();
		foreach (var (type, objects) in _objects)
			_stored[type.FullName!] = new JsonArray(objects.Select(o => JsonSerializer.SerializeToNode(o, o.GetType(), Json)).ToArray());
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_config.DatabasePath))!);
		File.WriteAllText(_config.DatabasePath, new JsonObject { ["SchemaVersion"] = _config.SchemaVersion, ["Types"] = _stored.DeepClone() }.ToJsonString());
	}

	/// <summary>Makes the object managed; with update, its values go into the stored object of the same primary key, which every holder sees.</summary>
	public T Add<T>(T obj, bool update = false) where T : IRealmObject
	{
		var objects = Objects(obj.GetType());
		var key = PrimaryKey(obj);
		var index = key is null ? -1 : objects.FindIndex(o => Equals(PrimaryKey(o), key));
		if (index < 0)
			objects.Add(obj);
		else if (!update)
			throw new InvalidOperationException($"A {obj.GetType().Name} with primary key '{key}' already exists.");
		else if (objects[index] is var stored && !ReferenceEquals(stored, obj))
			foreach (var property in obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(JsonIgnoreAttribute))))
				if (property.CanWrite)
					property.SetValue(stored, property.GetValue(obj));
				else if (property.GetValue(stored) is IList list)
				{
					list.Clear();
					foreach (var item in (IList)property.GetValue(obj)!)
						list.Add(item);
				}
		return obj;
	}

	/// <summary>Deletes the object and drops it from every list of the managed objects that holds it.</summary>
	public void Remove(IRealmObjectBase obj)
	{
		if (obj is IRealmObject)
			Objects(obj.GetType()).RemoveAll(o => o == obj || PrimaryKey(obj) is { } key && Equals(PrimaryKey(o), key));
		foreach (var holder in _objects.Values.SelectMany(o => o).ToList())
			foreach (var property in holder.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
				if (property.GetValue(holder) is IList list)
					list.Remove(obj);
	}

	/// <summary>The managed objects of a type; each enumeration sees the objects as they are then.</summary>
	public IQueryable<T> All<T>() where T : IRealmObject => new Results<T>(Objects(typeof(T))).AsQueryable();

	List<IRealmObjectBase> Objects(Type type)
	{
		if (!_objects.TryGetValue(type, out var objects))
			_objects[type] = objects = _stored[type.FullName!]?.AsArray().Select(node => (IRealmObjectBase)node.Deserialize(type, Json)!).ToList() ?? new();
		return objects;
	}

	static object? PrimaryKey(object obj) =>
		obj.GetType().GetProperties().FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)))?.GetValue(obj);

	sealed class Results<T>(List<IRealmObjectBase> objects) : IEnumerable<T>
	{
		public IEnumerator<T> GetEnumerator() => objects.Cast<T>().ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

public class RealmConfiguration(string? optionalPath = null)
{
	public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

	public string DatabasePath { get; } = optionalPath ?? "default.realm";
	public ulong SchemaVersion { get; set; }
	public MigrationCallbackDelegate? MigrationCallback { get; set; }
}

/// <summary>Handed to the migration callback when the file's schema version is older than the configuration's.</summary>
public class Migration(Realm oldRealm, Realm newRealm)
{
	public Realm OldRealm { get; } = oldRealm;
	public Realm NewRealm { get; } = newRealm;
}

public interface IRealmObjectBase
{
	DynamicObjectApi DynamicApi { get; }
}

public interface IRealmObject : IRealmObjectBase;

public interface IEmbeddedObject : IRealmObjectBase;

public abstract class RealmObject : IRealmObject
{
	[JsonIgnore]
	public DynamicObjectApi DynamicApi => new(this);
}

/// <summary>An object stored inside its parent (a property or list of it), with no table of its own.</summary>
public abstract class EmbeddedObject : IEmbeddedObject
{
	[JsonIgnore]
	public DynamicObjectApi DynamicApi => new(this);
}

/// <summary>Reads and writes an object's properties by name, as a migration does.</summary>
public readonly struct DynamicObjectApi(IRealmObjectBase obj)
{
	public void Set(string propertyName, object? value) => obj.GetType().GetProperty(propertyName)!.SetValue(obj, value);
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class PrimaryKeyAttribute : Attribute;

/// <summary>The property is not stored.</summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class IgnoredAttribute : Attribute;
