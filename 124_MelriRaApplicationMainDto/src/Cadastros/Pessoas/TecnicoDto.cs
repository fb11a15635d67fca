/*
 * Marks a collaborator as a technician. TecnicoDtoNull fixes the inherited commission, region and
 * goal members to empty or fixed values.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Metas;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (TecnicoDtoNull))]
    public class TecnicoDto : ColaboradorDto
    {
        /// <summary>
        /// True only when the runtime type is exactly TecnicoDto, so a TecnicoDtoNull or any other
        /// subclass reports false.
        /// </summary>
        public bool IsTecnico => GetType() == typeof (TecnicoDto);
    }

    public class TecnicoDtoNull : TecnicoDto
    {
        public override Infrastructure.Crosscutting.Enum.BaseCalculoComissao BaseCalculoComissao
            => Infrastructure.Crosscutting.Enum.BaseCalculoComissao.ValorRecebidoPorTecnico;

        public override ComissaoDto Comissao => new ComissaoDtoNull();
        public override decimal PercentualComissao => 0;
        public override string RegiaoAtuacao => string.Empty;
        public override MetaDto Meta => new MetaDtoNull();
    }
}
