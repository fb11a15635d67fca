/*
 * Converts numbering sequences into sequence conversion objects, keeping only the NFe and NFCe
 * sequences and tagging each one with a numeric type code from RetornaTipoSequenciaMovimentacao.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class MovimentacaoNumeracaoProjection
    {
        // Métodos de extensão

        public static IEnumerable<SequenciaMovimentacaoConversao> ProjectListModelAsConversao(this IEnumerable<MovimentacaoNumeracao> numeracoes)
        {
            // Sequences of any other numbering type are dropped before projection.
            return numeracoes
                .Where(n => n.TipoNumeroMovimentacao == NumeroMovimentacao.NFe || n.TipoNumeroMovimentacao == NumeroMovimentacao.NFCe)
                .Select(ProjectModelAsConversao)
                .ToList();
        }

        // Métodos privados

        private static SequenciaMovimentacaoConversao ProjectModelAsConversao(MovimentacaoNumeracao numeracao)
        {
            var sequenciaMovimentacaoConversao = new SequenciaMovimentacaoConversao();

            // The series is null when the sequence has no MovimentacaoNumeracaoNotaFiscal record.
            sequenciaMovimentacaoConversao.SetarSequenciaMovimentacao(
                numeracao.Id,
                numeracao.Ativo,
                numeracao.Valor,
                numeracao.MovimentacaoNumeracaoNotaFiscal?.Serie,
                RetornaTipoSequenciaMovimentacao(numeracao));

            return sequenciaMovimentacaoConversao;
        }

        /// <summary>
        /// Returns 1 for NFCe, 2 for an NFe whose Modelo is "55", and 3 for any other NFe, since
        /// only NFe and NFCe reach this method. An NFe sequence needs
        /// MovimentacaoNumeracaoNotaFiscal set at this point, because Modelo is read without a null
        /// check.
        /// </summary>
        private static int RetornaTipoSequenciaMovimentacao(MovimentacaoNumeracao movimentacaoNumeracao)
        {
            if (movimentacaoNumeracao.TipoNumeroMovimentacao == NumeroMovimentacao.NFCe)
                return 1;

            return movimentacaoNumeracao.MovimentacaoNumeracaoNotaFiscal.Modelo == "55"
                ? 2
                : 3;
        }
    }
}
