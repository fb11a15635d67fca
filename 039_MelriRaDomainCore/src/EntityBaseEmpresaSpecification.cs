namespace MelriRa.Domain.Core
{
  using MelriRa.Infrastructure.Data.Core.Interfaces;
  using MelriRa.Infrastructure.Data.Core.Specification;
  using MongoDB.Bson;

  /// <summary>
  /// Classe responsável por criar pesquisas especificas na base mongodb com criterio de empresa
  /// </summary>
  public class EntityBaseEmpresaSpecification<T> where T : class, IEntityEmpresa
  {
    /// <summary>
    /// cria a pesquisa para recuperar as entidades por empresa
    /// </summary>
    public static ISpecification<T> PorEmpresa(string idEmpresa)
    {
      // Null, empty or blank id means no company filter: every entity matches.
      if (!string.IsNullOrWhiteSpace(idEmpresa))
      {
        // ObjectId.Parse throws on a non-blank string that is not a valid ObjectId; there is no
        // fallback to TrueSpecification here.
        var r = new DirectSpecification<T>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa)));
        return r;
      }
      else
      {
        var r = new TrueSpecification<T>();
        return r;
      }
    }

    /// <summary>
    /// cria a pesquisa para recuperar as entidades por empresa
    /// </summary>
    public static ISpecification<T> PorEmpresa(ObjectId idEmpresa)
    {
      // No empty check in this overload, so a default ObjectId filters on that value instead of
      // matching everything.
      return new DirectSpecification<T>
        (x => x.EmpresaReferencia.Equals(idEmpresa));
    }
  }
}
