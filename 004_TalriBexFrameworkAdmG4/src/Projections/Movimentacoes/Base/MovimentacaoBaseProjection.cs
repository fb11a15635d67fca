/*
 * Fills a MovimentacaoConversao from a Movimentacao in four steps: header data, projected items,
 * totals and a person history entry. Items are built by MovimentacaoItemProjection.ProcessarItens,
 * using the origin, emission date, movement type, a key looked up from the person's SiglaUf, and
 * whether the movement is Desdobrada.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class MovimentacaoBaseProjection
    {
        public static void ProjetarMovimentacao(this MovimentacaoConversao movimentacaoConversao, Movimentacao movimentacao)
        {
            // The sixth argument is a literal 0. The calculated-by-system flag is derived from the
            // origin, with true as the default.
            movimentacaoConversao.SetarMovimentacao(movimentacao.Codigo, movimentacao.Numero.ToInt(), (int) movimentacao.Origem,
                movimentacao.TipoMovimento.GetNameEnum(), movimentacao.DataHoraEmissao, 0,
                ObterCalculadoPeloSistema(movimentacao.Origem, true),
                movimentacao.Situacao.GetNameEnum(), movimentacao.Parcelas);

            movimentacaoConversao.SetarItens(MovimentacaoItemProjection.ProcessarItens(movimentacao.Itens, (int) movimentacao.Origem,
                                             movimentacao.DataHoraEmissao, movimentacao.TipoMovimento,
                                             InformacaoPadrao.Ufs[movimentacao.Pessoa.SiglaUf].FirstOrDefault().Key,
                                             movimentacao.Situacao == SituacaoMovimentacao.Desdobrada));

            movimentacaoConversao.SetarTotais(movimentacao.Total);
            movimentacaoConversao.CriarPessoaHistorico(movimentacao.Pessoa);
        }

        /// <summary>
        /// VendaAPrazo and VendaRapida give false. Producao and Transferencia give true, and any
        /// other origin returns the passed flag. Since the only caller passes true, the result is
        /// false only for those two sale origins.
        /// </summary>
        private static bool ObterCalculadoPeloSistema(OrigemMovimentacao origemMovimentacao, bool calculadoPeloSistema)
        {
            if (origemMovimentacao != OrigemMovimentacao.VendaAPrazo && origemMovimentacao != OrigemMovimentacao.VendaRapida)
                return origemMovimentacao == OrigemMovimentacao.Producao || origemMovimentacao == OrigemMovimentacao.Transferencia
                       || calculadoPeloSistema;
            return false;
        }
    }
}
