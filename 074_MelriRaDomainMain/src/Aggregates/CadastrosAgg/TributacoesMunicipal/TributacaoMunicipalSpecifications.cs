/*
 * Adds an extension that narrows an existing TributacaoMunicipal specification to the entries
 * belonging to one municipality.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public static class TributacaoMunicipalSpecifications
    {
        #region Métodos

        public static ISpecification<TributacaoMunicipal> PorMunicipio(this ISpecification<TributacaoMunicipal> specification, Municipio municipio)
        {
            // Matches on CodigoIbge rather than object identity, so a different Municipio instance
            // with the same code still matches.
            return new AndSpecification<TributacaoMunicipal>(specification, new DirectSpecification<TributacaoMunicipal>(x => x.Municipio.CodigoIbge == municipio.CodigoIbge));
        }
        #endregion
    }
}
