using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes
{
    /// <summary>
    ///     Disponibiliza metodos de extensão responsaveis por converter o objeto do G4 para o modelo de conversão de sequência de movimentação.
    /// </summary>
    public static class MovimentacaoNumeracaoProjection
    {
        #region Metodos Publicos

        /// <summary>
        ///     Projeta a lista de numeracao de G4 para o modelo de conversão.
        /// </summary>
        /// <param name="numeracoes">Numeracoes.</param>
        /// <returns>Retorna numeração projetada.</returns>
        public static IEnumerable<SequenciaMovimentacaoConversao> ProjectListModelAsConversao(
            this IEnumerable<ModNotas> numeracoes)
        {
            // The counter is shared by reference across the whole Select, so codes run 1, 2, 3 in
            // the order of the filtered list; a second call starts again at 1.
            var codigo = 0;
            // Only models "55" and "65" are kept; any other numbering is dropped without a log.
            return
                numeracoes.Where(n => n.Modelo == "55" || n.Modelo == "65")
                    .Select(n => ProjectModelAsConversao(n, ref codigo)).ToList();
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        ///     Projeta o objeto de Mod_notas do G4 para modelo de conversão.
        /// </summary>
        /// <param name="numeracao">Numeração do G4.</param>
        /// <param name="codigo">Codigo.</param>
        /// <returns>Retorna a sequência de movimentação convertida em modelo de conversão.</returns>
        private static SequenciaMovimentacaoConversao ProjectModelAsConversao(ModNotas numeracao, ref int codigo)
        {
            var c = new SequenciaMovimentacaoConversao();

            // Incremented before use, so the first sequence gets code 1, not 0.
            codigo++;

            c.SetarSequenciaMovimentacao(codigo, true, numeracao.Ultima_Nota.ToLong(), numeracao.Serie,
                RetornaTipoSequenciaMovimentacao(numeracao));

            return c;
        }

        /// <summary>
        ///     Retorna o tipo de sequenciação do documento a partir do tipo da numeração do G4.
        /// </summary>
        /// <param name="numeracao">Numeração do G4.</param>
        /// <returns>Retorna o tipo de sequência do documento.</returns>
        private static int RetornaTipoSequenciaMovimentacao(ModNotas numeracao)
        {
            // Any model other than "55" maps to 3; this relies on the caller having filtered to
            // "55" and "65".
            return numeracao.Modelo == "55"
                ? 2
                : 3;
        }

        #endregion
    }
}
