/*
 * Projects municipal tax registrations into TributacaoMunicipalConversao objects, each holding a
 * header and one ISS setting.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using System.Linq;
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TributacaoMunicipalProjection
    {
        public static IEnumerable<TributacaoMunicipalConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoMunicipal> tributacoesMunicipais)
        {
            // Select is deferred: nothing is projected until the caller enumerates, errors surface
            // only at that point, and each new enumeration projects again and yields new objects.
            return tributacoesMunicipais.Select(ProjectModelAsConversao);
        }

        private static TributacaoMunicipalConversao ProjectModelAsConversao(TributacaoMunicipal tributacaoMunicipal)
        {
            try
            {
                var tributacaoMunicipalConversao = new TributacaoMunicipalConversao();

                // The active flag is always passed as true.
                tributacaoMunicipalConversao.SetarTributacaoMunicipal(tributacaoMunicipal.Id, true, tributacaoMunicipal.Descricao);

                // The fundo de combate à pobreza percentage is always zero. CstIss is read without
                // a null check, so a missing one throws into the catch.
                tributacaoMunicipalConversao.SetarTributacaoIss(
                cstIss: tributacaoMunicipal.CstIss.Codigo, 
                percentualIss: tributacaoMunicipal.Percentual, 
                percentualBaseCalculo: tributacaoMunicipal.PercentualBaseCalculo,
                percentualReducaoBaseCalculoIss: tributacaoMunicipal.PercentualIrrf,
                valorDispensaIrrf: tributacaoMunicipal.ValorDispensaIrrf,
                percentualFundoCombatePobreza: decimal.Zero);

                return tributacaoMunicipalConversao;
            }
            catch (Exception exception)
            {
                // The source is logged and the exception rethrown with the municipal id appended.
                ErrorInfo.GerarLog(tributacaoMunicipal);
                throw new Exception($"{exception.Message} - Id Tributação Municipal - {tributacaoMunicipal.Id}", exception.InnerException);
            }
        }
    }
}
