/*
 * Converts the server-side general configuration group between the domain type Geral and
 * GeralServidorDto, in both directions. ProjectedAsDto sends each proxy setting and the image
 * transition time through its own ProjectedAsDto extension. It also turns the three point-of-sale
 * images into byte arrays. Morfar reverses this by passing each DTO value through its Morfar
 * extension into the fluent GrupoConfiguracaoServidorFactory before building. A field added on one
 * side has to be added on the other, or it is lost on a round trip.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class GeralServidorProjection
    {
        public static GeralServidorDto ProjectedAsDto(this Geral geral)
        {
            return new GeralServidorDto
            {
                UsuarioProxy = geral.UsuarioProxy.ProjectedAsDto(),
                SenhaProxy = geral.SenhaProxy.ProjectedAsDto(),
                EnderecoProxy = geral.EnderecoProxy.ProjectedAsDto(),
                PortaProxy = geral.PortaProxy.ProjectedAsDto(),
                ImagemPontoDeVenda1 = geral.ImagemPontoDeVenda1.ToArrayByteEmptyWhenNull(),
                ImagemPontoDeVenda2 = geral.ImagemPontoDeVenda2.ToArrayByteEmptyWhenNull(),
                ImagemPontoDeVenda3 = geral.ImagemPontoDeVenda3.ToArrayByteEmptyWhenNull(),
                TempoParaTransicaoDaImagem = geral.TempoParaTransicaoDaImagem.ProjectedAsDto()
            };
        }

        public static Geral Morfar(this GeralServidorDto geralServidorDto)
        {
            // Each nested DTO is turned back into its domain type by its own Morfar before
            // reaching the factory. The images are passed as they are, without the null-to-empty
            // conversion used when projecting.
            var geralServidor = FluentFactory<GrupoConfiguracaoServidorFactory>.Init()
                .SetarUsuarioProxy(geralServidorDto.UsuarioProxy.Morfar())
                .SetarSenhaProxy(geralServidorDto.SenhaProxy.Morfar())
                .SetarEnderecoProxy(geralServidorDto.EnderecoProxy.Morfar())
                .SetarPortaProxy(geralServidorDto.PortaProxy.Morfar())
                .SetarImagemPontoDeVenda1(geralServidorDto.ImagemPontoDeVenda1)
                .SetarImagemPontoDeVenda2(geralServidorDto.ImagemPontoDeVenda2)
                .SetarImagemPontoDeVenda3(geralServidorDto.ImagemPontoDeVenda3)
                .SetarTempoParaTransicaoDaImagem(geralServidorDto.TempoParaTransicaoDaImagem.Morfar())
                .Criar<Geral>();

            // The as cast yields null rather than throwing if Criar returns something that is not
            // a Geral.
            return geralServidor as Geral;
        }
    }
}
