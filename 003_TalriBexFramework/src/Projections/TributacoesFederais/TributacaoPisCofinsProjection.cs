/*
 * Provides two conversions for PIS/COFINS taxation. Morfar reduces a TributacaoPisCofins reference
 * to its Mongo ObjectId, and RetornaObjetoTributacaoPisCofins builds a domain TributacaoPISCOFINS
 * from the conversion model. The builder reads four blocks, PIS and COFINS for both entry and
 * exit, and copies the CST code, rate, base-calculation percentage and per-unit value from each;
 * the two exit blocks also supply the revenue-nature code. Errors while building are logged with
 * the input and rethrown with the record Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System;

namespace TalriBex.Framework.Projections.TributacoesFederais
{
    public static class TributacaoPisCofinsProjection
    {
        public static ObjectId Morfar(this TributacaoPisCofins tributacaoPisCofins)
        {
            // A TributacaoPisCofinsNull maps to ObjectId.Empty. Any other value has its Id parsed,
            // which throws when Id is not a 24-digit hex string.
            return tributacaoPisCofins.Is<TributacaoPisCofinsNull>() ? ObjectId.Empty : ObjectId.Parse(tributacaoPisCofins.Id);
        }

        public static TributacaoPISCOFINS RetornaObjetoTributacaoPisCofins(this TributacaoPisCofinsConversao tributacaoPisCofinsConversao)
        {
            try
            {
                return FluentFactory<TributacaoPISCOFINSFactory>.Init()
                    .SetarAtivo(tributacaoPisCofinsConversao.Ativo)
                    .SetarDescricao(tributacaoPisCofinsConversao.Descricao)
                    .SetarCodigoCSTPISEntrada(tributacaoPisCofinsConversao.PisEntrada.CodigoCst)
                    .SetarPercentualPISEntrada(tributacaoPisCofinsConversao.PisEntrada.Percentual)
                    .SetarPercentualBaseCalculoPISEntrada(tributacaoPisCofinsConversao.PisEntrada.PercentualBaseCalculo)
                    .SetarValorUnidadePISEntrada(tributacaoPisCofinsConversao.PisEntrada.ValorUnidade)
                    .SetarCodigoCSTCOFINSEntrada(tributacaoPisCofinsConversao.CofinsEntrada.CodigoCst)
                    .SetarPercentualCOFINSEntrada(tributacaoPisCofinsConversao.CofinsEntrada.Percentual)
                    .SetarPercentualBaseCalculoCOFINSEntrada(tributacaoPisCofinsConversao.CofinsEntrada.PercentualBaseCalculo)
                    .SetarValorUnidadeCOFINSEntrada(tributacaoPisCofinsConversao.CofinsEntrada.ValorUnidade)
                    .SetarCodigoCSTPISSaida(tributacaoPisCofinsConversao.PisSaida.CodigoCst)
                    .SetarPercentualPISSaida(tributacaoPisCofinsConversao.PisSaida.Percentual)
                    .SetarPercentualBaseCalculoPISSaida(tributacaoPisCofinsConversao.PisSaida.PercentualBaseCalculo)
                    .SetarValorUnidadePISSaida(tributacaoPisCofinsConversao.PisSaida.ValorUnidade)
                    .SetarCodigoNaturezaReceitaPISSaida(tributacaoPisCofinsConversao.PisSaida.CodigoNaturezaReceita)
                    .SetarCodigoCSTCOFINSSaida(tributacaoPisCofinsConversao.CofinsSaida.CodigoCst)
                    .SetarPercentualCOFINSSaida(tributacaoPisCofinsConversao.CofinsSaida.Percentual)
                    .SetarPercentualBaseCalculoCOFINSSaida(tributacaoPisCofinsConversao.CofinsSaida.PercentualBaseCalculo)
                    .SetarValorUnidadeCOFINSSaida(tributacaoPisCofinsConversao.CofinsSaida.ValorUnidade)
                    .SetarCodigoNaturezaReceitaCOFINSSaida(tributacaoPisCofinsConversao.CofinsSaida.CodigoNaturezaReceita)
                    .Criar();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoPisCofinsConversao);
                // The message gains the record Id, e.g. "X - Id Tributação Pis Cofins - 42". The
                // inner exception is the caught exception's InnerException, not the caught
                // exception.
                throw new Exception($"{ex.Message} - Id Tributação Pis Cofins - {tributacaoPisCofinsConversao.Id}", ex.InnerException);
            }
        }
    }
}
