/*
 * Choice setting on ComboBox whose only constructor takes no arguments, so this class never
 * receives a value from its caller.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class ModalidadeFretePadrao : ComboBox
  {
    /// <summary>
    /// The first pair repeats option "0" with its label. Six code-and-label pairs follow: codes "0"
    /// to "4", then "9". Codes are strings and skip "5" to "8", so a code from 5 to 8 matches none
    /// of them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ModalidadeFretePadrao() : base("0", "Contratação do frete por conta do remetente (CIF)",
                                                            "0", "Contratação do frete por conta do remetente (CIF)",
                                                            "1", "Contratação do frete por conta do destinatário / remetente (FOB)",
                                                            "2", "Contratação do frete por conta de terceiros",
                                                            "3", "Transporte próprio por conta do remetente",
                                                            "4", "Transporte próprio por conta do destinatário",
                                                            "9", "Sem ocorrência de transporte")
    { }
  }
}
