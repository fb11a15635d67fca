/*
 * Boolean setting passing its value and the fixed label for printing a single duplicata.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class ImprimirDuplicataUnica : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirDuplicataUnica(bool valor)
        : base(valor, "Imprimir duplicata única")
    { }

    /// <summary>
    /// Chains with false, so the option starts off.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirDuplicataUnica()
    : this(false)
    { }
  }
}
