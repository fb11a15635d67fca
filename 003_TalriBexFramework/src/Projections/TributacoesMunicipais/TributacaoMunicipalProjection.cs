/*
 * Builds a domain TributacaoMunicipal from its conversion model: the active flag, the description,
 * the ISS data via TributacaoIssProjection and the municipality via its Morfar in the Pessoas
 * projections. Failures are logged with the input and rethrown with the record Id appended.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects;
using TalriBex.Framework.Projections.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.TributacoesMunicipais
{
    public static class TributacaoMunicipalProjection
    {
        public static TributacaoMunicipal RetornaObjetoTributacaoMunicipal(this TributacaoMunicipalConversao tributacaoMunicipal)
        {
            try
            {
                return FluentFactory<TributacaoMunicipalFactory>.Init()
                    .SetarAtivo(tributacaoMunicipal.Ativo)
                    .SetarDescricao(tributacaoMunicipal.Descricao)
                    .SetarISS(tributacaoMunicipal.TributacaoIss.Morfar() as ISS)
                    .SetarMunicipio(tributacaoMunicipal.Municipio.Morfar())
                    .Criar();
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoMunicipal);
                throw new Exception($"{ex.Message} - Id Tributação Municipal - {tributacaoMunicipal.Id}", ex.InnerException);
            }
        }
    }
}
