using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Alririo.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Alririo.Json
{
	/// <summary>
	/// Serializer settings for the types of a domain: they are written with their short domain
	/// name ("$type": "KleMessage[Ack]") and read back by that name; other types keep the
	/// Newtonsoft names.
	/// </summary>
	public class JsonDomainSettings
	{
		public JsonDomainSettings(JsonSerializerSettings serializerSettings)
		{
			SerializerSettings = serializerSettings;
		}

		public JsonSerializerSettings SerializerSettings { get; }
	}

	public class JsonDomainSettingsBuilder
	{
		public JsonDomainSettingsBuilder(TypeNameOptions typeNameOptions, TypeFilter typeFilter, IAssemblyCollection assemblies)
		{
			this.typeNameOptions = typeNameOptions;
			this.typeFilter = typeFilter;
			this.assemblies = assemblies;
		}

		/// <summary>
		/// Enhancers run in order on the settings, after the domain binder is set.
		/// </summary>
		public JsonDomainSettingsBuilder UseSettingsEnhancer(Action<JsonSerializerSettings> enhancer)
		{
			this.enhancers.Add(enhancer);
			return this;
		}

		/// <summary>
		/// Two domain types that get the same name make this throw.
		/// </summary>
		public JsonDomainSettings Build()
		{
			var types = this.assemblies.SelectMany(assembly => assembly.GetExportedTypes()).Where(this.typeFilter.Match).ToArray();
			var settings = new JsonSerializerSettings
			{
				TypeNameHandling = TypeNameHandling.Auto,
				SerializationBinder = new DomainSerializationBinder(new TypeResolver(types, this.typeNameOptions), types),
			};

			foreach (var enhancer in this.enhancers)
				enhancer(settings);

			return new JsonDomainSettings(settings);
		}

		private readonly TypeNameOptions typeNameOptions;
		private readonly TypeFilter typeFilter;
		private readonly IAssemblyCollection assemblies;
		private readonly List<Action<JsonSerializerSettings>> enhancers = new List<Action<JsonSerializerSettings>>();

		private class DomainSerializationBinder : ISerializationBinder
		{
			public DomainSerializationBinder(ITypeResolver resolver, IEnumerable<Type> types)
			{
				this.resolver = resolver;
				this.types = types.ToImmutableHashSet();
			}

			public void BindToName(Type serializedType, out string assemblyName, out string typeName)
			{
				if (IsDomainType(serializedType))
				{
					lock (this.types)
						this.resolver = this.resolver.Resolve(serializedType, out typeName);
					assemblyName = null;
				}
				else
				{
					this.fallback.BindToName(serializedType, out assemblyName, out typeName);
				}
			}

			public Type BindToType(string assemblyName, string typeName)
			{
				if (assemblyName != null)
					return this.fallback.BindToType(assemblyName, typeName);

				Type type;
				lock (this.types)
					this.resolver = this.resolver.Resolve(typeName, out type);
				return type ?? throw new JsonSerializationException($"Unknown domain type '{typeName}'");
			}

			/// <summary>
			/// A closed generic type belongs to the domain when its definition and all its
			/// arguments do.
			/// </summary>
			private bool IsDomainType(Type type) => type.IsConstructedGenericType
				? IsDomainType(type.GetGenericTypeDefinition()) && type.GenericTypeArguments.All(IsDomainType)
				: this.types.Contains(type);

			private ITypeResolver resolver;
			private readonly ImmutableHashSet<Type> types;
			private readonly DefaultSerializationBinder fallback = new DefaultSerializationBinder();
		}
	}

	public static class JsonDomainSettingsMixins
	{
		/// <summary>
		/// The root object always carries its type name, so it reads back as an interface.
		/// </summary>
		public static string ToJson(this object self, JsonDomainSettings settings) => JsonConvert.SerializeObject(self, typeof(object), settings.SerializerSettings);

		public static T FromJson<T>(this string self, JsonDomainSettings settings) => JsonConvert.DeserializeObject<T>(self, settings.SerializerSettings);
	}
}
