/*
 * Boolean setting passing its value and a fixed label for printing a payment booklet on credit
 * sales.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class ImprimirCarneVendaPrazo : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirCarneVendaPrazo(bool valor)
        : base(valor, "Imprimir carnê na venda a prazo")
    { }

    /// <summary>
    /// Chains with false, so printing starts disabled.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirCarneVendaPrazo()
    : this(false)
    { }
  }
}
