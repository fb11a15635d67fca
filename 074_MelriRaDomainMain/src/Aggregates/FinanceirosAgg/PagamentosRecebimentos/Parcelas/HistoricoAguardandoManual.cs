/*
 * Marks a waiting history entry as one entered by hand. It keeps the status, the note handling and
 * the Editado flag of HistoricoAguardando and changes only the wording of ToHistorico.
 * Construction forwards every argument to HistoricoAguardando unchanged.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Attributes.NotMapped;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoAguardandoManual : HistoricoAguardando
    {
        public HistoricoAguardandoManual(decimal valor, EspeciePagamento especiePagamento, PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa)
             : base(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa)
        {

        }

        public override string ToHistorico
        {
            get
            {
                // Editado stays false unless SetarEditado(true) was called on this instance, so a
                // newly built entry reads "Incluído manualmente" followed by the date, the time
                // and the user.
                if (!Editado)
                    return string.Format("Incluído manualmente - {0:g} - Usuário: {1}. ", Data, NomeUsuario);
                else
                    return string.Format("Editado manualmente - {0:g} - Usuário: {1}. ", Data, NomeUsuario);  
            }
        }

        public HistoricoAguardandoManual()
        {
        }
    }
}
