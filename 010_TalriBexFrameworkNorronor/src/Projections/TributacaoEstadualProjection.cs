/*
 * Converts external state-tax records into TributacaoEstadualConversao objects, one per record,
 * grouping each record's percentage rows by UF IBGE code. For each UF, in order of first
 * appearance, the rows are passed to SetarPercentual and then closed with CriarPercentual for that
 * UF code; ValidarPercentuais then runs over the whole object. Between UFs, SetarTributacaoEcf
 * reads the company's selected UF and tax regime from InformacaoPadrao and, once that UF's entry
 * exists, sets the ECF taxation and rate.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Services.Dados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class TributacaoEstadualProjection
    {
        #region [ Métodos Auxiliares ]

        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<ServicesNorronor.Objects.ProdutosServicos.TributacaoEstadual> tributacoesEstaduais)
        {
            // Each record is projected on its own, and ToList makes every projection and its
            // ValidarPercentuais call run here rather than when the caller enumerates.
            return tributacoesEstaduais.Select(ProjectModelAsConversao)
                                       .ToList();
        }

        #endregion [ Métodos Auxiliares ]

        #region [ Métodos Principais ]

  /// <summary>
        /// Métodos que projeta os dados referente as Aliquotas, Regimes e Situações Tributaria para a conversão
        /// </summary>
        /// <param name="tributacaoEstadual">Objeto recebido do sistema externo</param>
        /// <returns></returns>
        public static TributacaoEstadualConversao ProjectModelAsConversao(this ServicesNorronor.Objects.ProdutosServicos.TributacaoEstadual tributacaoEstadual)
        {
            var ufsEstaduaisConversao = new TributacaoEstadualConversao();
            ufsEstaduaisConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

            // Distinct keeps UF codes in order of first appearance: rows for UFs 35, 33, 35 give
            // [35, 33], and both 35 rows are handled in the first pass.
            var listaEstadoExistente = tributacaoEstadual.Percentuais.Select(p => p.UfCodigoIbge)
                                                                     .Distinct()
                                                                     .ToList();
            foreach (var ufCodigoIbge in listaEstadoExistente)
            {
                var ufsEstaduais = tributacaoEstadual.Percentuais.Where(p => p.UfCodigoIbge == ufCodigoIbge);

                // Called before this UF's rows are added, so it only sees UFs already closed by
                // CriarPercentual in earlier passes; on the first pass it finds none and returns,
                // and each later pass recomputes the ECF values.
                SetarTributacaoEcf(ufsEstaduaisConversao);

                foreach (var estado in ufsEstaduais)
                {
                    ufsEstaduaisConversao.SetarPercentual(estado.CodigoSituacaoTributaria,estado.TipoCalculo.GetNameEnum(), estado.OrigemMercadoria,estado.ModalidadeBaseCalculo.GetNameEnum(),
                    estado.ModalidadeBaseCalculoSt.GetNameEnum(),estado.PercentualBaseDeCalculo, estado.Percentual,estado.Mva, decimal.Zero, estado.PercentualBaseDeCalculo, estado.PercentualCreditoSimplesNacional,
                    decimal.Zero, decimal.Zero, decimal.Zero, string.Empty, tributacaoEstadual.Cfop);
                }

                // Runs after every row of this UF has been passed to SetarPercentual, so the call
                // order is what ties those rows to ufCodigoIbge.
                ufsEstaduaisConversao.CriarPercentual(ufCodigoIbge);
            }

            ufsEstaduaisConversao.ValidarPercentuais();

            return ufsEstaduaisConversao;
        }

        /// <summary>
        /// Método auxiliar que seta o tributação ECF na entidade Tributação Estadual
        /// </summary>
        /// <param name="tributacaoEstadualConversao">Atributo de conversão da tributação estadual 
        /// para setar o tributação ECF dentro do objeto</param>
        private static void SetarTributacaoEcf(TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            // Null either when the company's UF has no entry yet or when that entry has no
            // NaoContribuinte value; in both cases the ECF fields are left untouched.
            var estadoMatriz = tributacaoEstadualConversao.PercentuaisEstaduais.FirstOrDefault(p => p.UfCodigoIbge == InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada)?.NaoContribuinte;
            if (estadoMatriz == null)
            {
                return;
            }

            var regimeTributario = (TipoRegimeTributario)InformacaoPadrao.RegimeTributarioEmpresaSelecionada;
            var situacaoTributaria = estadoMatriz.SituacaoTributaria.CodigoSituacaoTributaria;

            var tributacaoEcf = TributacaoEcfValidator.ValidarTributacaoEcf(regimeTributario, situacaoTributaria);
            var aliquotaEcf = TributacaoEcfValidator.ValidarAliquotaEcf(regimeTributario, estadoMatriz.PercentualIcms, situacaoTributaria);

            tributacaoEstadualConversao.SetarTributacaoEcf(tributacaoEcf, aliquotaEcf);
        }
        
        #endregion [ Métodos Principais ]
    }
}
