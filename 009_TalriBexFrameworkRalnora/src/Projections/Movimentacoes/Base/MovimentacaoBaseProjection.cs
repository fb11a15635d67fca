/*
 * Fills the common movement part of a conversion: header data, the item list built by
 * MovimentacaoItemProjection, totals, and the customer history.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Types;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class MovimentacaoBaseProjection
    {
        public static void ProjetarMovimentacao(this MovimentacaoConversao movimentacaoConversao, Movimentacao movimentacao)
        {
            movimentacaoConversao.SetarMovimentacao(movimentacao.Id, movimentacao.Numero.ToInt(), (int)movimentacao.Origem, movimentacao.TipoMovimento.GetNameEnum(), movimentacao.DataHoraEmissao, 0, ObterCalculadoPeloSistema(movimentacao.Origem, true), movimentacao.Situacao.GetNameEnum(), movimentacao.Parcelas);
            // Items receive the person's UF code, which is the key of the first entry found in
            // InformacaoPadrao.Ufs under the state abbreviation. They also receive a flag that is
            // true only for a cancelled movement.
            movimentacaoConversao.SetarItens(MovimentacaoItemProjection.ProcessarItens(movimentacao.Itens, (int)movimentacao.Origem, movimentacao.DataHoraEmissao, movimentacao.TipoMovimento, InformacaoPadrao.Ufs[movimentacao.Pessoa.SiglaUf].FirstOrDefault().Key, movimentacao.Situacao == SituacaoMovimentacao.Cancelada));
            movimentacaoConversao.SetarTotais(movimentacao.Total);
            PessoaHistoricoProjection.CriarPessoaHistorico(movimentacaoConversao, movimentacao.Pessoa);
        }

        /// <summary>
        /// Returns false for CtrlFacilItem whatever the flag; for any other origin it returns true
        /// if the origin is WebPedidoTecnico or the flag is set. The caller passes true, so for
        /// example WebPedido gives true and CtrlFacilItem gives false.
        /// </summary>
        private static bool ObterCalculadoPeloSistema(OrigemMovimentacao origemMovimentacao, bool calculadoPeloSistema)
        {
            return origemMovimentacao != OrigemMovimentacao.CtrlFacilItem && (origemMovimentacao == OrigemMovimentacao.WebPedidoTecnico || calculadoPeloSistema);
        }
    }
}
