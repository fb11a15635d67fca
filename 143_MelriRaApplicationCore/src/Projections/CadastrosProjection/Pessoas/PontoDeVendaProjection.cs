/*
 * Maps a point-of-sale configuration, made of its ECF and SAT device lists plus the
 * commercial-application signature, to PontoDeVendaDto and back. The device lists go through the
 * collection projections of their element types. The inward direction assembles the model through
 * the fluent PontoDeVendaFactory setters, then calls Criar.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using PontoDeVenda = MelriRa.Infrastructure.Crosscutting.Model.PontoDeVenda;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class PontoDeVendaProjection
    {
        public static PontoDeVendaDto ProjectedAsDto(this PontoDeVenda pontoDeVenda)
        {
            if (pontoDeVenda.IsNull())
                return new PontoDeVendaDtoNull();

            return new PontoDeVendaDto
            {
                Ecfs = pontoDeVenda.Ecfs.ProjectedAsCollectionDto(),
                Sats = pontoDeVenda.Sats.ProjectedAsCollectionDto(),
                AssinaturaAplicativoComercial = pontoDeVenda.AssinaturaAplicativoComercial.ToStringEmptyWhenNull()
            };
        }

        public static PontoDeVenda Morfar(this PontoDeVendaDto pontoDeVendaDto)
        {
            // Reverses the null handling of ProjectedAsDto: a PontoDeVendaDtoNull becomes null
            // again, so absence survives a round trip.
            if (pontoDeVendaDto.Is<PontoDeVendaDtoNull>())
                return null;

            return
                FluentFactory<PontoDeVendaFactory>
                    .Init()
                    .SetarEcfs(pontoDeVendaDto.Ecfs.MorfarCollection())
                    .SetarSats(pontoDeVendaDto.Sats.MorfarCollection())
                    .SetarAssinaturaAplicativoComercial(pontoDeVendaDto.AssinaturaAplicativoComercial)
                    .Criar();
        }
    }
}
