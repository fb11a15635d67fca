/*
 * Converts a MovimentoContaConversao into a domain MovimentoConta, choosing the factory from the
 * movement type: one for receivables, one for payables, and a manual one for any other type. All
 * three builders fill the same fields: selected company, competence date, description, document,
 * credit/debit, account, chart-of-accounts code and cost-centre code. Only the concrete subtype
 * differs between them. RetornaCreditoDebito builds the credit/debit value object before it is
 * handed to each factory.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class MovimentoContaProjection
    {
        public static MovimentoConta RetornaObjetoMovimentoConta(this MovimentoContaConversao movimentoContaConversao)
        {
            // Any TipoMovimentoConta value other than Receber and Pagar is treated as a manual
            // movement.
            switch (movimentoContaConversao.TipoMovimentoConta)
            {
                case Models.Enums.PagamentosRecebimentos.TipoMovimentoConta.Receber:
                    return CriarMovimentoContaRecebimento(movimentoContaConversao);
                case Models.Enums.PagamentosRecebimentos.TipoMovimentoConta.Pagar:
                    return CriarMovimentoContaPagamento(movimentoContaConversao);
                default:
                    return CriarMovimentoContaManual(movimentoContaConversao);
            }
        }

        /// <summary>
        /// Conta, PlanoConta and CentroCusto are read without null checks here and in the two
        /// sibling builders, so a null one throws a NullReferenceException.
        /// </summary>
        private static MovimentoConta CriarMovimentoContaManual(MovimentoContaConversao movimentoContaConversao)
        {
            return FluentFactory<MovimentoContaFactory>
                .Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
                .SetarDataHoraCompetencia(movimentoContaConversao.DataHoraCompetencia)
                .SetarDescricao(movimentoContaConversao.Descricao)
                .SetarDocumento(movimentoContaConversao.Documento)
                .SetarCreditoDebito(RetornaCreditoDebito(movimentoContaConversao.CreditoDebito))
                .SetarContaReferencia(movimentoContaConversao.Conta.Id)
                .SetarPlanoContaCodigo(movimentoContaConversao.PlanoConta.CodigoUnico)
                .SetarCentroCustoCodigo(movimentoContaConversao.CentroCusto.CodigoUnico)
                .Criar();
        }

        /// <summary>
        /// Has the same field set as the manual path, but is built by
        /// MovimentoContaPagamentoFactory, so the result is the payment subtype. Changing a field
        /// here leaves the other two builders unchanged.
        /// </summary>
        private static MovimentoConta CriarMovimentoContaPagamento(MovimentoContaConversao movimentoContaConversao)
        {
            return FluentFactory<MovimentoContaPagamentoFactory>
                .Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
                .SetarDataHoraCompetencia(movimentoContaConversao.DataHoraCompetencia)
                .SetarDescricao(movimentoContaConversao.Descricao)
                .SetarDocumento(movimentoContaConversao.Documento)
                .SetarCreditoDebito(RetornaCreditoDebito(movimentoContaConversao.CreditoDebito))
                .SetarContaReferencia(movimentoContaConversao.Conta.Id)
                .SetarPlanoContaCodigo(movimentoContaConversao.PlanoConta.CodigoUnico)
                .SetarCentroCustoCodigo(movimentoContaConversao.CentroCusto.CodigoUnico)
                .Criar();
        }

        /// <summary>
        /// The receivable counterpart, built by MovimentoContaRecebimentoFactory. Its field list is
        /// a separate copy, so any data added to one builder has to be added to each of them.
        /// </summary>
        private static MovimentoConta CriarMovimentoContaRecebimento(MovimentoContaConversao movimentoContaConversao)
        {
            return FluentFactory<MovimentoContaRecebimentoFactory>
                .Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
                .SetarDataHoraCompetencia(movimentoContaConversao.DataHoraCompetencia)
                .SetarDescricao(movimentoContaConversao.Descricao)
                .SetarDocumento(movimentoContaConversao.Documento)
                .SetarCreditoDebito(RetornaCreditoDebito(movimentoContaConversao.CreditoDebito))
                .SetarContaReferencia(movimentoContaConversao.Conta.Id)
                .SetarPlanoContaCodigo(movimentoContaConversao.PlanoConta.CodigoUnico)
                .SetarCentroCustoCodigo(movimentoContaConversao.CentroCusto.CodigoUnico)
                .Criar();
        }

        /// <summary>
        /// Only TipoCreditoDebito.Credito gives a Credito, and every other type value gives a
        /// Debito. Both keep the same Valor: a credit of 150 becomes Credito(150), and any
        /// non-credit type of 150 becomes Debito(150).
        /// </summary>
        private static CreditoDebito RetornaCreditoDebito(Models.PagamentosRecebimentos.Objects.MovimentoContas.CreditoDebito creditoDebito)
        {
            return creditoDebito.TipoCreditoDebito == Models.Enums.PagamentosRecebimentos.TipoCreditoDebito.Credito
                ? (CreditoDebito)new Credito(creditoDebito.Valor)
                : new Debito(creditoDebito.Valor);
        }
    }
}
