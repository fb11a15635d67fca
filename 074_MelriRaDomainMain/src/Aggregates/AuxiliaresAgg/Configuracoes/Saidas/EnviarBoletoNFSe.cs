/*
 * Boolean setting whose label covers sending boletos by e-mail together with the NFS-e.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class EnviarBoletoNFSe : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarBoletoNFSe(bool valor)
        : base(valor, "Enviar boletos por e-mail juntamente com a NFS-e")
    { }

    /// <summary>
    /// Chains with false, so a new instance starts disabled.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarBoletoNFSe()
    : this(false)
    { }
  }
}
