/*
 * Builds a deduplicated list of TributacaoIpiConversao from the IPI part of each federal-tax
 * record, mapping entry and exit IPI data and generating a readable description for every new
 * entry. A static list, replaced at the start of ProjectListIpiModelAsConversao, collects the
 * entries and is what VerificaTributacaoIpiExistente searches. Records count as the same when
 * entry and exit CST and percentage all match, and each record's IPI object receives the id of the
 * entry it matched or created.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class TributacaoIpiProjection
    {
        #region [ VARIÁVEIS ]

        private static IList<TributacaoIpiConversao> _tributacoesIpiConversao;

        #endregion [ VARIÁVEIS ]

        #region [ Métodos Auxiliares ]

        public static IEnumerable<TributacaoIpiConversao> ProjectListIpiModelAsConversao(this IEnumerable<TributacaoFederal> tributacoesFederais)
        {            
            // Local to each call, so ids run 1, 2, 3 over the distinct combinations in input order
            // and restart on the next call.
            var codigoSequencial = 0;
            _tributacoesIpiConversao = new List<TributacaoIpiConversao>();

            foreach (var tributacaoFederal in tributacoesFederais)
            {
                var tributacaoIpi = tributacaoFederal.TributacaoIpi;
                var tributacaoIpiConversao = ProjectModelAsConversao(tributacaoIpi);

                var tributacaoIpiExistente = VerificaTributacaoIpiExistente(tributacaoIpiConversao);
                if (tributacaoIpiExistente.IsNotNull())
                {
                    tributacaoIpi.SetarId(tributacaoIpiExistente.Id);                    
                }
                else
                {
                    ++codigoSequencial;

                    // SetarId is called on the input record's own IPI object, not on the
                    // conversion, so the assigned number travels with the source record.
                    tributacaoIpi.SetarId(codigoSequencial);  
                    
                    var descricao = GerarDescricao(tributacaoIpiConversao.IpiEntrada,tributacaoIpiConversao.IpiSaida);
                    
                    tributacaoIpiConversao.SetarTributacaoIpi(tributacaoIpi.Id, tributacaoIpi.Ativo, descricao);                    

                    _tributacoesIpiConversao.Add(tributacaoIpiConversao);
                }
                
            }

            return _tributacoesIpiConversao;
        }

        /// <summary>
        /// Método que projeta os dados para a entidade tributação Ipi para a conversão
        /// </summary>
        /// <param name="tributacaoIpi">Objeto recebido do sistema externo</param>
        /// <returns></returns>
        private static TributacaoIpiConversao ProjectModelAsConversao(TributacaoIpi tributacaoIpi)
        {
            var tributacaoIpiConversao = new TributacaoIpiConversao();
            tributacaoIpiConversao.SetarIpiEntrada(tributacaoIpi.IpiEntrada.Cst,tributacaoIpi.IpiEntrada.PercentualBaseCalculo,tributacaoIpi.IpiEntrada.Percentual,decimal.Zero,
            tributacaoIpi.IpiEntrada.CodigoEnquadramento);

            tributacaoIpiConversao.SetarIpiSaida(tributacaoIpi.IpiSaida.Cst,tributacaoIpi.IpiSaida.PercentualBaseCalculo,tributacaoIpi.IpiSaida.Percentual,decimal.Zero,
            tributacaoIpi.IpiSaida.CodigoEnquadramento);

            return tributacaoIpiConversao;
        }

        /// <summary>
        /// Método responsável por verificar se existe já uma tributacção Ipi cadastrada
        /// </summary>
        /// <param name="tributacaoIpiConversao">Objeto atualizado a ser comparado</param>
        /// <returns></returns>
        private static TributacaoIpiConversao VerificaTributacaoIpiExistente(TributacaoIpiConversao tributacaoIpiConversao)
        {
            var ipiEntrada = tributacaoIpiConversao.IpiEntrada;
            var ipiSaida = tributacaoIpiConversao.IpiSaida;

            // Only CodigoCst and Percentual are compared; PercentualBaseCalculo and
            // CodigoEnquadramento are mapped but do not separate entries, so the first entry
            // stored for a combination keeps its own values.
            return _tributacoesIpiConversao.FirstOrDefault(f => f.IpiEntrada.CodigoCst == ipiEntrada.CodigoCst &&
                                                             f.IpiEntrada.Percentual == ipiEntrada.Percentual &&
                                                             f.IpiSaida.CodigoCst == ipiSaida.CodigoCst &&
                                                             f.IpiSaida.Percentual == ipiSaida.Percentual);
        }

        /// <summary>
        /// Método responsável por gerar a descrição da conversão de tributação Ipi
        /// </summary>
        /// <param name="ipiEntrada">Objeto Ipi de entrada</param>
        /// <param name="ipiSaida">Objeto Ipi de Saida</param>
        /// <returns></returns>
        private static string GerarDescricao(TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.Ipi ipiEntrada, TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.Ipi ipiSaida)
        {
            // Example: entry CST 0 at 0% and exit CST 50 at 5% give "Tributação Ipi - Cst Entrada
            // - 0 e Cst Saida - 50 - 5%"; the entry percentage is dropped because
            // ObterDescricaoPercentual returns empty for zero.
            return $"Tributação Ipi -{ObterDescricaoCst(ipiEntrada.CodigoCst,TipoCstIpi.Entrada)}"+
                   $"{ObterDescricaoPercentual(ipiEntrada.Percentual)} e"+
                   $"{ObterDescricaoCst(ipiSaida.CodigoCst,TipoCstIpi.Saida)}"+
                   $"{ObterDescricaoPercentual(ipiSaida.Percentual)}" ;
        }

        private static string ObterDescricaoCst(int cst,TipoCstIpi tipoCstIpi)
        {
            // The enum interpolates as its member name, giving text such as " Cst Saida - 50",
            // whose leading space separates it from the preceding text.
            return $" Cst {tipoCstIpi} - {cst}";
        }

        private static string ObterDescricaoPercentual(decimal percentual)
        {
            // Zero or negative rates add no text, so such a CST appears without a percentage.
            if (percentual <= 0)
            {
                return string.Empty;
            }
            return $" - {percentual}%";
        }
        #endregion [ Métodos Auxiliares ]
    }
}
