/*
 * Builds a domain IE from the framework Ie document, copying the number and resolving the Uf
 * abbreviation to a UF value object through UFValueObjectService.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Models.Enums.Pessoa;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class IeProjection
    {
        public static IE Morfar(this Ie ie, TipoClassificacao tipoClassificacao)
        {
            if (!ie.Is<IeNull>())
            {
                // Only the Contribuinte, Industria and ContribuinteSimplesNacional classifications
                // receive an IE. Any other TipoClassificacao value yields null even when ie
                // carries a number.
                if (tipoClassificacao == TipoClassificacao.Contribuinte ||
                    tipoClassificacao == TipoClassificacao.Industria ||
                    tipoClassificacao == TipoClassificacao.ContribuinteSimplesNacional)
                {
                    return FluentFactory<IEFactory>.Init()
                        .SetarNumero(ie.Numero)
                        .SetarUf(UFValueObjectService.ObterPorSigla(ie.Uf))
                        .Criar();
                }
            }

            return null;
        }
    }
}
