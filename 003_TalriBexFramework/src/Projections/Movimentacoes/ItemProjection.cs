namespace TalriBex.Framework.Projections.Movimentacoes
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

    using Models.Enums.Movimentacoes;
    using Models.Movimentacoes.Objects.Itens;
    using Item = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Item;
    using PessoaHistorico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico;

    /// <summary>
    /// Projeção de itens
    /// </summary>
    public static class ItemProjection
    {
        /// <summary>
        /// Morfa uma lista de itens
        /// </summary>
        /// <param name="itens">Lista de itens que será convertida</param>
        /// <param name="tipoMovimentacao">Tipo das movimentações</param>
        /// <param name="destinatarioHistorico">Destinatário da movimentação</param>
        /// <param name="empresaHistorico">Empresa da movimentação</param>
        /// <param name="calculadoPeloSistema">Valor calculado pelo sistema</param>
        /// <param name="movimentoEntrada">Movimento de entrada de produto</param>
        /// <param name="movimentacaoDocumentoAuxiliar">movimentação é do tipo auxiliar?</param>
        /// <returns>Retorna os itens convertidos</returns>
        public static IItem[] MorfarCollection(
            this IEnumerable<Item> itens,
            TipoMovimentacao tipoMovimentacao,
            PessoaHistorico destinatarioHistorico, 
            PessoaHistorico empresaHistorico,
            bool calculadoPeloSistema,
            bool movimentoEntrada,
            bool movimentacaoDocumentoAuxiliar)
        {
            // Auxiliary movements convert every item with the auxiliary projection, which has no
            // movement type and no import, fuel or ECF data.
            if (movimentacaoDocumentoAuxiliar)
            {
                return (from i in itens select i.MorfarItemDocumentoAuxiliar(
                        destinatarioHistorico, empresaHistorico, calculadoPeloSistema, movimentoEntrada)).ToArray();
            }

            // All other movements use the fiscal projection; the movement type is needed to mark
            // exit products in a cupom fiscal.
            return itens.Select(i => i.MorfarItemDocumentoFiscal(tipoMovimentacao, destinatarioHistorico,
                empresaHistorico, calculadoPeloSistema, movimentoEntrada)).ToArray();
        }
    }
}
