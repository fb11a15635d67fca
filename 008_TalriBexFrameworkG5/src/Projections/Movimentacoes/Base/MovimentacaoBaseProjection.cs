/*
 * Builds the common part of a MovimentacaoConversao from a Movimentacao. It works out the movement
 * type code, the effective situation and the system-calculated flag from the origin. It sets the
 * header, then the items processed by MovimentacaoItemProjection, then the totals. Last, it
 * attaches the counterpart person, either from the fiscal document's person history or from a bare
 * person id. The billing address of that history supplies the IBGE state code used in item
 * processing.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class MovimentacaoBaseProjection
    {
        public static void ProjetarMovimentacao(this MovimentacaoConversao movimentacaoConversao, Movimentacao movimentacao)
        {
            var movimentacaoCliente = movimentacao.MovimentacaoCliente;
            // Fallback chain: the client's PessoaId, then the supplier's Id, then 0. It is used
            // only when no client or supplier history entry exists.
            var pessoaId = movimentacaoCliente?.PessoaId ?? movimentacao.MovimentacaoFornecedor?.Id ?? 0;
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var totalizacao = movimentacao.MovimentacaoTotalizacao;
            // The first history entry of type Cliente or Fornecedor is taken, whichever comes
            // first in the collection.
            var pessoaHistorico = documentoFiscal.MovimentacoesPessoaHistorico
                .FirstOrDefault(p => p.Tipo == TipoCadastroDaPessoa.Cliente || p.Tipo == TipoCadastroDaPessoa.Fornecedor);
            var tipoMovimentacao = TipoMovimentacao(movimentacao.Origem, documentoFiscal.TipoMovimento);
            var enderecoHistorico = pessoaHistorico?.MovimentacoesEnderecosHistorico
                .FirstOrDefault(p => p.Tipo == Endereco.Cobranca);
            // A missing IBGE state code (0) on the billing address is filled from
            // InformacaoPadrao.Ufs by the UF text. The value is written onto the history object
            // itself, so later reads of that address see it.
            if (enderecoHistorico != null && enderecoHistorico.CodigoIbgeUf == 0)
            {
                enderecoHistorico.CodigoIbgeUf = InformacaoPadrao.Ufs[enderecoHistorico.Uf].SingleOrDefault().Key;
            }

            var situacaoMovimentacao = ObterSituacao(movimentacao.MovimentacoesSituacao, movimentacao.Origem);
            movimentacaoConversao.SetarMovimentacao(movimentacao.Id, 
                movimentacao.Numero, 
                tipoMovimentacao,
                documentoFiscal.TipoMovimento.GetNameEnum(),
                movimentacao.DataHoraEmissao,
                movimentacao.MovimentacaoUsuario.PessoaId,
                ObterCalculadoPeloSistema(movimentacao.Origem, totalizacao.CalculadoPeloSistema),
                situacaoMovimentacao.GetNameEnum(),
                null);
            // The items get the same computed type code as the header. They also get the billing
            // address's state code, or 0 when there is no history or address. The last flag is
            // true only when the resolved situation is RegistrandoDevolucao.
            movimentacaoConversao
                .SetarItens(MovimentacaoItemProjection.ProcessarItens(movimentacao.MovimentacoesItem,
                    tipoMovimentacao, movimentacao.DataHoraEmissao,
                    documentoFiscal.TipoMovimento,
                    enderecoHistorico?.CodigoIbgeUf ?? 0,
                    situacaoMovimentacao == SituacaoMovimentacao.RegistrandoDevolucao));
            movimentacaoConversao.SetarTotais(totalizacao.Total);
            // The history branch also receives the NFe identification. The fallback branch only
            // gets pessoaId, which may be 0.
            if (pessoaHistorico != null)
            {
                PessoaHistoricoProjection.CriarPessoaHistorico(movimentacaoConversao,
                   pessoaHistorico, documentoFiscal.MovimentacaoIdentificacaoNfe);
            }
            else
            {
                PessoaHistoricoProjection.CriarPessoaSemHistorico(movimentacaoConversao, pessoaId);
            }
        }

        /// <summary>
        /// PreVenda and Orcamento always yield false, even when the stored flag is true.
        /// CupomFiscal, NotaFiscalConsumidor, Transferencia and Devolucao always yield true. Any
        /// other origin returns the stored CalculadoPeloSistema.
        /// </summary>
        private static bool ObterCalculadoPeloSistema(OrigemMovimentacao origemMovimentacao, bool calculadoPeloSistema)
        {
            if (origemMovimentacao == OrigemMovimentacao.PreVenda || origemMovimentacao == OrigemMovimentacao.Orcamento)
            {
                return false;
            }
            return origemMovimentacao == OrigemMovimentacao.CupomFiscal
                || origemMovimentacao == OrigemMovimentacao.NotaFiscalConsumidor
                || origemMovimentacao == OrigemMovimentacao.Transferencia
                || origemMovimentacao == OrigemMovimentacao.Devolucao
                || calculadoPeloSistema;
        }

        private static SituacaoMovimentacao ObterSituacao(System.Collections.Generic.IEnumerable<MovimentacaoSituacao> situacoes, OrigemMovimentacao origemMovimentacao)
        {
            // Grouping by Situacao leaves one entry per distinct situation, and Cancelada and
            // Excluida are then dropped. For example, [Efetuando, Finalizada, Cancelada] becomes
            // [Efetuando, Finalizada].
            var situacoesMovimento = situacoes.GroupBy(s => s.Situacao)
                .Select(s => s.LastOrDefault()?.Situacao)
                .Where(s => s != SituacaoMovimentacao.Cancelada && s != SituacaoMovimentacao.Excluida)
                .ToList();
            // For Venda and Compra the priority is Finalizada, then Efetuando, otherwise
            // Incompleta, which an empty list also yields. Every other origin yields
            // RegistrandoDevolucao if present, else Finalizada.
            if (origemMovimentacao == OrigemMovimentacao.Venda || origemMovimentacao == OrigemMovimentacao.Compra)
            {
                if (situacoesMovimento.Contains(SituacaoMovimentacao.Finalizada))
                {
                    return SituacaoMovimentacao.Finalizada;
                }
                return situacoesMovimento.Contains(SituacaoMovimentacao.Efetuando)
                    ? SituacaoMovimentacao.Efetuando
                    : SituacaoMovimentacao.Incompleta;
            }
            return situacoesMovimento.Contains(SituacaoMovimentacao.RegistrandoDevolucao)
                ? SituacaoMovimentacao.RegistrandoDevolucao
                : SituacaoMovimentacao.Finalizada;
        }

        /// <summary>
        /// NotaFiscal maps to 5 for Entrada and 10 for Saida. CupomFiscal and NotaFiscalConsumidor
        /// map to 12. Everything else, including NotaFiscal with any other TipoMovimento, returns
        /// the origin's own numeric value.
        /// </summary>
        private static int TipoMovimentacao(OrigemMovimentacao origemMovimentacao, TipoMovimento tipoMovimento)
        {
            if (origemMovimentacao == OrigemMovimentacao.NotaFiscal && tipoMovimento == TipoMovimento.Entrada)
            {
                return 5;
            }
            if (origemMovimentacao == OrigemMovimentacao.NotaFiscal && tipoMovimento == TipoMovimento.Saida)
            {
                return 10;
            }
            if (origemMovimentacao == OrigemMovimentacao.CupomFiscal || origemMovimentacao == OrigemMovimentacao.NotaFiscalConsumidor)
            {
                return 12;
            }
            return (int)origemMovimentacao;
        }
    }
}
