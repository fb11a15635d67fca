/*
 * Text setting on Texto that holds the footer message printed on the exchange ticket, along with a
 * fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class MensagemRodapeTicketTroca : Texto
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MensagemRodapeTicketTroca(string valor)
        : base(valor, "Mensagem para rodapé do impresso de ticket de troca")
    { }

    /// <summary>
    /// Chains with string.Empty, so a new instance has no footer text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MensagemRodapeTicketTroca()
    : this(string.Empty)
    { }
  }
}
