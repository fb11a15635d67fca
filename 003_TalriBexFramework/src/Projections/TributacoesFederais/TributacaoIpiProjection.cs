/*
 * Provides two conversions for IPI taxation. Morfar reduces a TributacaoIpi reference to its Mongo
 * ObjectId, and RetornaObjetoTributacaoIpi builds a domain TributacaoIPI from the full conversion
 * model. The builder copies, for both the entry and the exit side, the CST code, enquadramento
 * code, base-calculation percentage, rate and per-unit value.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System;

namespace TalriBex.Framework.Projections.TributacoesFederais
{
    public static class TributacaoIpiProjection
    {
        public static ObjectId Morfar(this TributacaoIpi tributacaoIpi)
        {
            // A TributacaoIpiNull maps to ObjectId.Empty. Otherwise Id is parsed, which throws if
            // it is not a valid 24-digit hex ObjectId string.
            return tributacaoIpi.Is<TributacaoIpiNull>() ? ObjectId.Empty : ObjectId.Parse(tributacaoIpi.Id);
        }

        public static TributacaoIPI RetornaObjetoTributacaoIpi(this TributacaoIpiConversao tributacaoIpiConversao)
        {
            try
            {
                return FluentFactory<TributacaoIPIFactory>.Init()
                    .SetarAtivo(tributacaoIpiConversao.Ativo)
                    .SetarDescricao(tributacaoIpiConversao.Descricao)
                    .SetarCodigoCSTIPIEntrada(tributacaoIpiConversao.IpiEntrada.CodigoCst)
                    .SetarCodigoEnquadramentoIPIEntrada(tributacaoIpiConversao.IpiEntrada.CodigoEnquadramento)
                    .SetarPercentualBaseCalculoIPIEntrada(tributacaoIpiConversao.IpiEntrada.PercentualBaseCalculo)
                    .SetarPercentualIPIEntrada(tributacaoIpiConversao.IpiEntrada.Percentual)
                    .SetarValorUnidadeIPIEntrada(tributacaoIpiConversao.IpiEntrada.ValorUnidade)
                    .SetarCodigoCSTIPISaida(tributacaoIpiConversao.IpiSaida.CodigoCst)
                    .SetarCodigoEnquadramentoIPISaida(tributacaoIpiConversao.IpiSaida.CodigoEnquadramento)
                    .SetarPercentualBaseCalculoIPISaida(tributacaoIpiConversao.IpiSaida.PercentualBaseCalculo)
                    .SetarPercentualIPISaida(tributacaoIpiConversao.IpiSaida.Percentual)
                    .SetarValorUnidadeIPISaida(tributacaoIpiConversao.IpiSaida.ValorUnidade)
                    .Criar();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoIpiConversao);
                // Logs the input, then throws a new exception that holds the message plus the
                // record Id and uses the caught exception's InnerException as its inner exception.
                throw new Exception($"{ex.Message} - Id Tributação Ipi - {tributacaoIpiConversao.Id}", ex.InnerException);
            }
        }
    }
}
