/*
 * Changes a movement's status while recording its latest history entry, loads filled movements
 * from a list of references, and builds a receivable with one installment from a contract.
 * AlterarSituacao reads the movement by id, changes it, writes it back and then projects it to a
 * DTO. GerarRecebimentoContrato first works out the due month, then builds the installment and
 * wraps it in a payment/receipt aggregate.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MoreLinq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using NClone;
using System.Xml.Serialization;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        public async Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            movimentacao.SetarSituacao(dto.Situacao.Morfar());

            // Only the last history entry in the DTO is recorded, stamped with the current user's
            // name, and the status set just above is left as it is.
            movimentacao.AdicionarHistoricoSemAlterarSituacao(dto.Historicos.LastOrDefault().Morfar(usuarioIdentity.NomeUsuario));

            _movimentacaoRepositoryWrite.Update(movimentacao);

            // The update is issued before this point, so the returned DTO reflects the changed
            // status and history.
            return await Task.Factory.StartNew(() => movimentacao.ProjectedAsDto());
        }

        public IEnumerable<MovimentacaoDto> ObterMovimentacoesPreenchidasPorReferencia(IEnumerable<string> movimentacoesReferencia)
        {
            // Each reference is parsed to an id and all movements whose id is in that set are
            // returned as DTOs.
            return _movimentacaoRepositoryRead
            .GetIn(x => x.Id, movimentacoesReferencia.Select(x => HelperObjectId.TryParseReferencia(x))).ProjectedAsCollectionDto();
        }

        private IPagamentoRecebimento GerarRecebimentoContrato(GestaoContrato contrato, Pessoa pessoa, Pessoa empresa, decimal valor, IUsuarioIdentity usuario)
        {
            // If the contract's due day has already passed this month, the due month moves to next
            // month; for example, today the 20th with due day 10 gives next month.
            var vencimento = contrato.DiaVencimentoFinanceiro < DateTime.Now.Day
                                ? DateTime.Now.AddMonths(1)
                                : DateTime.Now;

            // Holds the day count of the due month and is used to clamp the due day, so due day 31
            // in a 28-day February becomes the 28th.
            var diaAtual = DateTime.DaysInMonth(vencimento.Year, vencimento.Month);

            // A due day of 0 makes the due date today; the boleto flag is set only for payment
            // types with code 8 or 10.
            var parcelaRecebimento = FluentFactory<ParcelaFactory>.Init()
                    .SetarDescricao(String.Format("Gerado pelo sistema - contrato nº {0}", contrato.NumeroContrato))
                    .SetarPessoa(pessoa)
                    .SetarValor(valor)
                    .SetarNomeUsuario(usuario.NomeUsuario)
                    .SetarEmpresa(empresa)
                    .SetarPlanoConta(contrato.PlanoConta)
                    .SetarCentroCusto(contrato.CentroCusto)
                    .SetarConta(contrato.Conta)
                    .SetarEspeciePagamento(contrato.EspeciePagamento)
                    .SetarVencimento(contrato.DiaVencimentoFinanceiro != 0 ? new DateTime(vencimento.TryToDateTime().Year, vencimento.TryToDateTime().Month, (diaAtual < contrato.DiaVencimentoFinanceiro) ? diaAtual : contrato.DiaVencimentoFinanceiro) : DateTime.Now.Date)
                    .SetarDataEmissao(DateTime.Now)
                    .SetarGerarBoleto(contrato.EspeciePagamento.Codigo == 8 || contrato.EspeciePagamento.Codigo == 10)
            .Criar();

            // The receivable holds this single installment.
            var builder = FluentFactory<PagamentoRecebimentoFactory>.Init().AdicionarParcela(parcelaRecebimento);

            return builder.Criar();
        }
    }
}
