/*
 * Boolean setting for printing consumer data and the QR code in short form on the NFC-e.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class ImprimirDanfeNfceResumido : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirDanfeNfceResumido(bool valor)
        : base(valor, "Imprimir dados do consumidor e QR code de forma resumida - NFC-e")
    { }

    /// <summary>
    /// Chains with false, so a default instance keeps the full layout.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImprimirDanfeNfceResumido()
    : this(false)
    { }
  }
}
