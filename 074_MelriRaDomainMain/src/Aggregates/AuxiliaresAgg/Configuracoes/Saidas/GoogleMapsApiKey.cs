/*
 * Text setting built on Texto that stores the key string along with a fixed label saying it is
 * used to build routes.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class GoogleMapsApiKey : Texto
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GoogleMapsApiKey(string valor)
        : base(valor, "Google Maps Api_Key (Utilizado para gerar rota)")
    { }

    /// <summary>
    /// Chains with string.Empty, so a default instance holds an empty key.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GoogleMapsApiKey()
    : this(string.Empty)
    { }
  }
}
