/*
 * Boolean switch for whether adding a DAV-OS creates a schedule entry for its expected delivery.
 * One constructor takes the flag and a fixed label; the other defers to Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class CriarAgendamentoParaPrevisaoEntregaDavOs : Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CriarAgendamentoParaPrevisaoEntregaDavOs(bool valor)
            : base(valor, "Criar agendamento para a previsão de entrega ao adicionar DAV-OS")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CriarAgendamentoParaPrevisaoEntregaDavOs()
        {
            Inicializar(this);
        }
    }
}
