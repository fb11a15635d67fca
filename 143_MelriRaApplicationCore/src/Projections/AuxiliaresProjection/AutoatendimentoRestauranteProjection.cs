/*
 * Converts the restaurant self-service configuration group between its domain object and two DTO
 * shapes. The full DTO and Morfar cover the same sixteen entries, and each entry is converted by
 * its own ProjectedAsDto or Morfar, so this class only wires the entries together. The mobile DTO
 * is a reduced view with plain values: the start-screen text, the start-screen image as a Base64
 * string and the average service time. Morfar feeds every entry into the generic
 * configuration-group factory and asks it for the concrete AutoatendimentoRestaurante type.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class AutoatendimentoRestauranteProjection
    {
        /// <summary>
        /// Each property keeps its wrapped configuration form and is not unwrapped to a raw value,
        /// unlike in ProjectedAsMobileDto.
        /// </summary>
        public static AutoatendimentoRestauranteDto ProjectedAsDto(this AutoatendimentoRestaurante autoatendimento)
        {
            return new AutoatendimentoRestauranteDto()
            {
                TextoTelaInicial = autoatendimento.TextoTelaInicial.ProjectedAsDto(),
                TextoTelaInicialAutoatendimento = autoatendimento.TextoTelaInicialAutoatendimento.ProjectedAsDto(),
                NomeImagemTelaInicial = autoatendimento.NomeImagemTelaInicial.ProjectedAsDto(),
                ImagemTelaInicial = autoatendimento.ImagemTelaInicial.ProjectedAsDto(),
                TipoFinalizacaoAutoatendimentoBalanca = autoatendimento.TipoFinalizacaoAutoatendimentoBalanca.ProjectedAsDto(),
                ListaProdutosImpressaoComanda = autoatendimento.ListaProdutosImpressaoComanda.ProjectedAsDto(),
                ListaProdutos = autoatendimento.ListaProdutos.ProjectedAsDto(),
                TempoMedioAtendimento = autoatendimento.TempoMedioAtendimento.ProjectedAsDto(),
                ImprimirNotificacoesAutoatendimentoMobile = autoatendimento.ImprimirNotificacoesAutoatendimentoMobile.ProjectedAsDto(),
                NaoDescontarTaraProduto = autoatendimento.NaoDescontarTaraProduto.ProjectedAsDto(),
                NaoImprimirCasoPesoMenorTara = autoatendimento.NaoImprimirCasoPesoMenorTara.ProjectedAsDto(),
                ImprimirComprovanteComanda = autoatendimento.ImprimirComprovanteComanda.ProjectedAsDto(),
                GerarNumeracaoComandaAutoatendimentoAutomaticamente = autoatendimento.GerarNumeracaoComandaAutoatendimentoAutomaticamente.ProjectedAsDto(),
                SequenciaComandaAutoatendimento = autoatendimento.SequenciaComandaAutoatendimento.ProjectedAsDto(),
                SolicitarQuantidadeItemUnidade = autoatendimento.SolicitarQuantidadeItemUnidade.ProjectedAsDto(),
                InterfaceAmpliadaAutoatendimento = autoatendimento.InterfaceAmpliadaAutoatendimento.ProjectedAsDto(),
            };
        }

        /// <summary>
        /// TextoTelaInicial and ImagemTelaInicial go through their entry DTOs and take Valor, while
        /// TempoMedioAtendimento reads Valor straight from the domain entry. Convert.ToBase64String
        /// needs a byte array and throws ArgumentNullException when given null. For example, the
        /// bytes 0x01 0x02 0x03 become "AQID".
        /// </summary>
        public static AutoatendimentoRestauranteMobileDto ProjectedAsMobileDto(this AutoatendimentoRestaurante autoatendimento)
        {
            return new AutoatendimentoRestauranteMobileDto()
            {
                TextoTelaInicial = autoatendimento.TextoTelaInicial.ProjectedAsDto().Valor,
                ImagemTelaInicial = Convert.ToBase64String(autoatendimento.ImagemTelaInicial.ProjectedAsDto().Valor),
                TempoMedioAtendimento = autoatendimento.TempoMedioAtendimento.Valor,
            };
        }

        /// <summary>
        /// The factory calls follow a different order from the DTO properties but set the same
        /// sixteen entries. NaoDescontarTaraProduto feeds SetarNaoDescontarTara. The generic
        /// Criar&lt;AutoatendimentoRestaurante&gt;() picks the concrete group type produced by the
        /// shared GrupoConfiguracaoFactory.
        /// </summary>
        public static AutoatendimentoRestaurante Morfar(this AutoatendimentoRestauranteDto dto)
        {
            return
                FluentFactory<GrupoConfiguracaoFactory>.Init()
                    .SetarNomeImagemTelaInicial(dto.NomeImagemTelaInicial.Morfar())
                    .SetarImagemTelaInicial(dto.ImagemTelaInicial.Morfar())
                    .SetarTextoTelaInicial(dto.TextoTelaInicial.Morfar())
                    .SetarTipoFinalizacaoAutoatendimentoBalanca(dto.TipoFinalizacaoAutoatendimentoBalanca.Morfar())
                    .SetarListaProdutosImpressaoComanda(dto.ListaProdutosImpressaoComanda.Morfar())
                    .SetarListaProdutos(dto.ListaProdutos.Morfar())
                    .SetarTempoMedioAtendimento(dto.TempoMedioAtendimento.Morfar())
                    .SetarImprimirNotificacoesAutoatendimentoMobile(dto.ImprimirNotificacoesAutoatendimentoMobile.Morfar())
                    .SetarNaoDescontarTara(dto.NaoDescontarTaraProduto.Morfar())
                    .SetarNaoImprimirCasoPesoMenorTara(dto.NaoImprimirCasoPesoMenorTara.Morfar())
                    .SetarImprimirComprovanteComanda(dto.ImprimirComprovanteComanda.Morfar())
                    .SetarGerarNumeracaoComandaAutoatendimentoAutomaticamente(dto.GerarNumeracaoComandaAutoatendimentoAutomaticamente.Morfar())
                    .SetarSequenciaComandaAutoatendimento(dto.SequenciaComandaAutoatendimento.Morfar())
                    .SetarTextoTelaInicialAutoatendimento(dto.TextoTelaInicialAutoatendimento.Morfar())
                    .SetarSolicitarQuantidadeItemUnidade(dto.SolicitarQuantidadeItemUnidade.Morfar())
                    .SetarInterfaceAmpliadaAutoatendimento(dto.InterfaceAmpliadaAutoatendimento.Morfar())
                    .Criar<AutoatendimentoRestaurante>();
        }
    }
}
