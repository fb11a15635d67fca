/*
 * Text setting on Texto that holds the message for the detachable stub of the printed DAV-OS.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class MensagemCanhotoDavOs : Texto
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MensagemCanhotoDavOs(string valor)
        : base(valor, "Mensagem para canhoto destacável do impresso de DAV-OS")
    { }

    /// <summary>
    /// Chains with string.Empty, so the default message is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MensagemCanhotoDavOs()
    : this(string.Empty)
    { }
  }
}
