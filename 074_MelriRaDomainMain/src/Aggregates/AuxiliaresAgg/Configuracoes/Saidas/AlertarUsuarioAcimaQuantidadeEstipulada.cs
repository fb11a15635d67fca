/*
 * Boolean setting built on Boleano; the fixed label ends with "maior que", and this class stores
 * only the bool, not a quantity.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class AlertarUsuarioAcimaQuantidadeEstipulada : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AlertarUsuarioAcimaQuantidadeEstipulada(bool valor)
        : base(valor, "Alertar usuário quando a quantidade lançada for maior que")
    { }

    /// <summary>
    /// Defaults to false by chaining to the value constructor, which sets the label.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AlertarUsuarioAcimaQuantidadeEstipulada()
    : this(false)
    { }
  }
}
