/*
 * Maps IE between entity and IEDto, sending Numero as a string that is empty when null, and Uf
 * through its own projection or Morfar.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class IEProjection
    {
        /// <summary>
        /// Projeta uma entidade IE como Dto
        /// </summary>
        /// <param name="ie">Entidade IE</param>
        public static IEDto ProjectedAsDto(this IE ie)
        {
            if (HelperObject.IsNull(ie))
                return new IEDtoNull();

            return new IEDto()
            {
                Numero = ie.Numero.ToStringEmptyWhenNull(),
                Uf = ie.Uf.ProjectedAsDto()
            };
        }

        public static IE Morfar(this IEDto ieDto)
        {
            // The IEDtoNull marker produced by ProjectedAsDto above turns back into null.
            // Otherwise IEFactory receives the number and the rebuilt UF, and Criar creates the
            // entity.
            if (HelperObject.Is<IEDtoNull>(ieDto))
                return null;

            return FluentFactory<IEFactory>
                .Init()
                .SetarNumero(ieDto.Numero)
                .SetarUf(ieDto.Uf.Morfar())
                .Criar();
        }
    }
}
