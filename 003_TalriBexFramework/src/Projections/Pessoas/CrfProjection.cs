/*
 * Builds a domain Farmaceutico from a CRF registration, copying its number and resolving its UF by
 * abbreviation through UFValueObjectService. The null-object case or a false tipoFarmaceutico
 * gives null.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class CrfProjection
    {
        public static Farmaceutico Morfar(this Crf crf, bool tipoFarmaceutico)
        {
            return !crf.Is<CrfNull>() && tipoFarmaceutico
                ? FluentFactory<FarmaceuticoFactory>.Init()
                                                    .SetarNumeroCRF(crf.Numero)
                                                    .SetarUfCRF(UFValueObjectService.ObterPorSigla(crf.Uf))
                                                    .Criar()
                : null;
        }
    }
}
