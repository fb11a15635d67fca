/*
 * Boolean setting for e-mailing boletos with the invoice; the label names only NF-e, though the
 * class name also has NFCe.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class EnviarBoletoNFeNFCe : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarBoletoNFeNFCe(bool valor)
        : base(valor, "Enviar boletos por e-mail juntamente com a NF-e")
    { }

    /// <summary>
    /// Chains with false, so the option starts off.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarBoletoNFeNFCe()
    : this(false)
    { }
  }
}
