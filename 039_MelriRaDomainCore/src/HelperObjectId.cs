namespace MelriRa.Domain.Core
{
  using MongoDB.Bson;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Helper para ObjectId, para facilitar no retorno da comparação com object Id default que é misterioso
  /// </summary>
  public static class HelperObjectId
  {
    /// <summary>
    /// Compara o valor com default ou empty
    /// </summary>
    public static bool IsDefaultOrEmpty(this ObjectId objectId)
    {
      // Treats both forms as "no reference" so callers need not know which one a given path
      // produced.
      return objectId.Equals(default(ObjectId)) || objectId.Equals(ObjectId.Empty);
    }

    /// <summary>
    /// Retorna o ObjectId como string empty se for default
    /// </summary>
    public static string ToStringEmptyWhenDefault(this ObjectId objectId)
    {
      // Lets an unset id serialize as "" rather than the all-zero hex text.
      var r = objectId.IsDefaultOrEmpty() ? string.Empty : objectId.ToString();
      return r;
    }

    /// <summary>
    /// Converte a string para ObjectId. retorna default se não for posível converte a string.
    /// </summary>
    public static ObjectId TryParseReferencia(this string referencia)
    {
      ObjectId r;
      // The bool result is ignored; on failure r keeps its default, so invalid, null or empty
      // input returns a default ObjectId.
      ObjectId.TryParse(referencia, out r);
      return r;
    }

    /// <summary>
    /// Generates a new ObjectId.
    /// </summary>
    /// <returns>A new ObjectId.</returns>
    public static string GenerateId()
    {
      return ObjectId.GenerateNewId().ToString();
    }

    public static List<ObjectId> ConverterStringParaObjectIds(IEnumerable<string> ids)
    {
      var resultado = new List<ObjectId>();

      // Null or empty input yields an empty list, never null.
      if (ids == null || !ids.Any())
        return resultado;

      foreach (var id in ids)
      {
        ObjectId o;

        // Invalid strings are dropped silently, so the result can be shorter than the input;
        // duplicates are kept.
        if (ObjectId.TryParse(id, out o))
          resultado.Add(o);
      }

      return resultado;
    }
  }
}
