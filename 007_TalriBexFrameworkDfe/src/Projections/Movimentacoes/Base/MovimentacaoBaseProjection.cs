/*
 * Fills the base MovimentacaoConversao from a Movimentacao in a fixed order: header fields, then
 * the items built by ProcessarItens, then the totals, then the person history. Enum values go over
 * either as int casts or as GetNameEnum names.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System.Linq;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.Base
{
    public static class MovimentacaoBaseProjection
    {
        public static void ProjetarMovimentacao(this MovimentacaoConversao movimentacaoConversao,
             Movimentacao movimentacao)
        {
            movimentacaoConversao.SetarMovimentacao(movimentacao.Id, movimentacao.Numero.ToInt(),
                (int)movimentacao.Origem, movimentacao.OrigemMovimento.GetNameEnum(),
                movimentacao.DataHoraEmissao, 0,
                ObterCalculadoPeloSistema(movimentacao.Origem, true),
                movimentacao.SituacaoMovimentacao.GetNameEnum(), movimentacao.Parcelas);

            // Items receive the origin as an int, the issue time, and the Key of the first Ufs
            // entry for the person's SiglaUf. They also receive true only when the situation is
            // Cancelada.
            movimentacaoConversao.SetarItens(movimentacao.Itens.ProcessarItens((int)movimentacao.Origem, movimentacao.DataHoraEmissao, movimentacao.OrigemMovimento,
                 InformacaoPadrao.Ufs[movimentacao.Pessoa.SiglaUf].FirstOrDefault().Key,
                 movimentacao.SituacaoMovimentacao == TipoSituacaoMovimentacao.Cancelada));

            movimentacaoConversao.SetarTotais(movimentacao.Total);
            movimentacaoConversao.CriarPessoaHistorico(movimentacao.Pessoa);
        }

        private static bool ObterCalculadoPeloSistema(TipoMovimentacao tipoMovimentacao, bool calculadoPeloSistema)
        {
            // The only caller passes true for calculadoPeloSistema, so the result is false only
            // for AjusteEstoque. Ndf gives true, AjusteEstoque gives false, and any other origin
            // gives true.
            return tipoMovimentacao != TipoMovimentacao.AjusteEstoque
                   && (tipoMovimentacao == TipoMovimentacao.Ndf || calculadoPeloSistema);
        }
    }
}
