/*
 * Maps a Convenio to ConvenioDto and back, carrying Desconto and TipoDesconto unchanged in both
 * directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ConvenioProjection
    {
        public static ConvenioDto ProjectedAsDto(this Convenio convenio)
        {
            // Null entities become ConvenioDtoNull, which is exactly the type Morfar below
            // recognises and turns back into null.
            if (HelperObject.IsNull(convenio))
                return new ConvenioDtoNull();

            return new ConvenioDto()
            {
                Desconto = convenio.Desconto,
                TipoDesconto = convenio.TipoDesconto
            };
        }

        public static Convenio Morfar(this ConvenioDto convenioDto)
        {
            if (HelperObject.Is<ConvenioDtoNull>(convenioDto))
                return null;

            // Rebuilding goes through ConvenioFactory rather than a constructor. Only Desconto and
            // TipoDesconto are read from the DTO.
            return FluentFactory<ConvenioFactory>
                .Init()
                .SetarDesconto(convenioDto.Desconto)
                .SetarTipoDesconto(convenioDto.TipoDesconto)
                .Criar();
        }
        
    }
}
