/*
 * Builds movement numbering sequences from Numeracao records, keeping only models "55" and "65"
 * and numbering the results with a running code that starts at 1.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes
{
    public static class MovimentacaoNumeracaoProjection
    {
        public static IEnumerable<SequenciaMovimentacaoConversao> ProjectListModelAsConversao(
            this IEnumerable<Numeracao> numeracoes)
        {
            // Counter shared by ref across every projection call: with input models "55", "01",
            // "65", the two kept records get codes 1 and 2. ToList fixes these codes in a single
            // pass.
            var codigo = 0;

            return numeracoes.Where(n => n.Modelo == "55" || n.Modelo == "65")
                .Select(n => ProjectModelAsConversao(n, ref codigo))
                .ToList();
        }

        private static SequenciaMovimentacaoConversao ProjectModelAsConversao(Numeracao numeracao, ref int codigo)
        {
            var sequenciaMovimentacaoConversao = new SequenciaMovimentacaoConversao();

            codigo++;

            sequenciaMovimentacaoConversao.SetarSequenciaMovimentacao(codigo, true, numeracao.UltimoNumero, numeracao.Serie,
                RetornaTipoSequenciaMovimentacao(numeracao));

            return sequenciaMovimentacaoConversao;
        }

        private static int RetornaTipoSequenciaMovimentacao(Numeracao numeracao)
        {
            // Model "55" yields sequence type 2; any other model that gets here, which after the
            // filter can only be "65", yields 3.
            switch (numeracao.Modelo)
            {
                case "55":
                    return 2;
            }

            return 3;
        }
    }
}
