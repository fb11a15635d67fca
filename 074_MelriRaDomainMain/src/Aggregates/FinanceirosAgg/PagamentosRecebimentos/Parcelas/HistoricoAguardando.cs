/*
 * Records a parcel history entry whose status is always Aguardando, with a text line that reads as
 * an inclusion or, once flagged, as an edit. A caller builds it with the full constructor and may
 * call SetarEditado(true) to switch the wording. SetarObservacao attaches a note that
 * ObterObservacao reads back. The note is kept apart from ToHistorico and never appears in that
 * text.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Attributes.NotMapped;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public class HistoricoAguardando : Historico
    {
        private string observacao;
        /// <summary>
        /// Public field that starts false; the ToHistorico of both this class and
        /// HistoricoAguardandoManual branches on it, and SetarEditado writes it.
        /// </summary>
        public bool Editado = false;

        public HistoricoAguardando(decimal valor, EspeciePagamento especiePagamento, PlanoConta planoConta, CentroCusto centroCusto, Conta conta, string nomeUsuario, MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa)
            : base(valor, especiePagamento, planoConta, centroCusto, conta, nomeUsuario, empresa)
        {
            
        }

        public override string ToHistorico
        {
            get
            {
                // Data is shown with the "g" pattern, which is the short date plus the short time
                // in the current culture.
                if (!Editado)
                    return string.Format("Incluído - {0:g} - Usuário: {1}. ", Data, NomeUsuario);
                else
                    return string.Format("Editado - {0:g} - Usuário: {1}. ", Data, NomeUsuario);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Situacao Situacao
        {
            get
            {
                // A new Aguardando instance is built on each read, so two reads are never the same
                // object.
                return new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Aguardando();
            }
        }

        public virtual void SetarObservacao(string observacao)
        {
            this.observacao = observacao;
        }

        public virtual void SetarEditado(bool editado)
        {
            this.Editado = editado;
        }

        public virtual string ObterObservacao()
        {
            return observacao;
        }

        public HistoricoAguardando()
        {
        }
    }
}
