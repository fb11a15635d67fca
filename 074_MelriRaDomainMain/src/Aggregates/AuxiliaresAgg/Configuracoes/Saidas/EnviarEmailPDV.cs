/*
 * Boolean setting whose label covers sending an e-mail once a SAT or NFC-e sale is finished.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class EnviarEmailPDV : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarEmailPDV(bool valor)
        : base(valor, "Enviar e-mail ao finalizar SAT/NFC-e")
    { }

    /// <summary>
    /// Chains with false, so the default is disabled.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnviarEmailPDV()
    : this(false)
    { }
  }
}
