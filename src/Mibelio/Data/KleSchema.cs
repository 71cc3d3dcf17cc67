using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Linq;
using System.Text;
using Mibelio.Base;
using Alririo.Collections.Generic;
using Mibelio.Data.Properties;

namespace Mibelio.Data {
  /// <summary>
  /// Liefert zur einer gegebenen Version von KLE ({cf Mibelio.Base.KleVersion}) das zugehörige
  /// XML Schema
  /// </summary>
  public class KleSchema : XmlSchemaSet {
    /// <summary>
    /// Liefert zu einer gegebenen Versionsnummer von KLE ({cf Mibelio.Base.KleVersion})
    /// das entsprechende Schema. Wenn das Schema bereits eingelesen wurde, wird die in
    /// diesem Prozess erzeugte Schema Instanz wiederverwendet.
    /// </summary>
    /// <param name="version">Gewünschte Version von KLE</param>
    public static KleSchema Get(KleVersion version) {
      // The lock guards the shared dictionary, which is not thread-safe, and makes sure each
      // version's schema is read and compiled only once even under concurrent first calls.
      lock (schemas) {
        return schemas.GetOrAdd(version, x => new KleSchema(version));
      }
    }

    /// <summary>
    /// Bereits eingelesene Schemas pro Version. Damit wird erreicht,
    /// dass nur ein einziges Mal pro Prozess das Schema eingelesen
    /// wird.
    /// </summary>
    static readonly Dictionary<KleVersion, KleSchema> schemas = new Dictionary<KleVersion, KleSchema>();

    /// <summary>
    /// Liest das zur Version gehörende Schema ein. 
    /// </summary>
    /// <param name="version">Gewünsche Version von KLE</param>
    public KleSchema(KleVersion version) {
      Version = version;
      // With no resolver, imports and includes are never fetched from outside, so the set must be
      // complete from the embedded resources alone.
      XmlResolver = null;

      // ForEach forces the lazy sequence, so every resource is parsed and added here, before
      // Compile.
      GetSchemas(version).ForEach(x => Add(x));
      
      Compile(); // damit Fehler im Lesen gleich auffallen
    }


    /// <summary>
    ///Version des Schemas
    /// </summary>
    public KleVersion Version { get; private set; }

    #region Read schemas
    static IEnumerable<string> SchemaResourcesV1 {
      get {
        yield return Resources.V1Common;
        yield return Resources.V1IncidentDeclaration;
        yield return Resources.V1IncidentDeclarationContainer;
        yield return Resources.V1IncidentDeclarationServiceTypes;
      }
    }

    static IEnumerable<string> GetSchemaResources(KleVersion version) {
      if (version == KleVersion.V1) {
        return SchemaResourcesV1;
      }
      // Only V1 has schema resources; any other version fails here, before anything is added to
      // the cache.
      throw new NotImplementedException();
    }

    static IEnumerable<XmlSchema> GetSchemas(KleVersion version) {
      return GetSchemaResources(version).Select(x => ParseSchema(x));
    }

    static XmlSchema ParseSchema(string schemaContent) {
      using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(schemaContent))) {
        // A null validation handler makes malformed schema text throw instead of being silently
        // accepted.
        return XmlSchema.Read(ms, null);
      }
    }
    #endregion
  }
}
