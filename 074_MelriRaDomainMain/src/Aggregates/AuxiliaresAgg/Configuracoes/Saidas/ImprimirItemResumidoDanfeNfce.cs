/*
 * Boolean setting for printing item data in short form on the NFC-e; it is a separate option from
 * ImprimirDanfeNfceResumido.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class ImprimirItemResumidoDanfeNfce : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirItemResumidoDanfeNfce(bool valor)
        : base(valor, "Imprimir dados do item de forma resumida - NFC-e")
    { }

    /// <summary>
    /// Chains with false, so a new instance starts off.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirItemResumidoDanfeNfce()
    : this(false)
    { }
  }
}
