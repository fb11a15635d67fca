/*
 * Translates nutrition-facts entities into DTOs and DTOs back into entities field by field.
 * ProjectedAsDto copies every nutrient value, portion measure and warning flag into a new DTO and
 * then chains the base ProjectedAsDto(entity) call on it; Morfar feeds the same fields, plus Id,
 * Ativo and Versao, into InformacaoNutricionalFactory. A null entity and an
 * InformacaoNutricionalDtoNull marker act as each other's counterpart across the two directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesNutricionais
{
    public static class InformacaoNutricionalProjection
    {
        public static InformacaoNutricionalDto ProjectedAsDto(this InformacaoNutricional informacaoNutricional)
        {
            // A null entity yields the marker DTO; otherwise the initializer is filled, the
            // chained call runs on it, and the cast restores InformacaoNutricionalDto as the
            // static type so the conditional's branches agree.
            return HelperObject.IsNull(informacaoNutricional) ? 
                new InformacaoNutricionalDtoNull() : 
                (InformacaoNutricionalDto)
                    new InformacaoNutricionalDto
                    {
                        // Only Descricao is passed through ToStringEmptyWhenNull; every other
                        // value, Codigo included, is copied unchanged from the entity.
                        Codigo = informacaoNutricional.Codigo,
                        Descricao = informacaoNutricional.Descricao.ToStringEmptyWhenNull(),
                        QuantidadePorcao = informacaoNutricional.QuantidadePorcao,
                        UnidadePorcao = informacaoNutricional.UnidadePorcao,
                        ParteInteiraMedidaCaseira = informacaoNutricional.ParteInteiraMedidaCaseira,
                        ParteDecimalMedidaCaseira = informacaoNutricional.ParteDecimalMedidaCaseira,
                        MedidaCaseira = informacaoNutricional.MedidaCaseira,
                        ValorEnergetico = informacaoNutricional.ValorEnergetico,
                        Carboidratos = informacaoNutricional.Carboidratos,
                        Proteinas = informacaoNutricional.Proteinas,
                        GordurasTotais = informacaoNutricional.GordurasTotais,
                        GordurasSaturadas = informacaoNutricional.GordurasSaturadas,
                        GordurasTrans = informacaoNutricional.GordurasTrans,
                        FibraAlimentar = informacaoNutricional.FibraAlimentar,
                        Sodio = informacaoNutricional.Sodio,
                        AcucaresTotais = informacaoNutricional.AcucaresTotais,
                        AcucaresAdicionados = informacaoNutricional.AcucaresAdicionados,
                        Lactose = informacaoNutricional.Lactose,
                        Galactose = informacaoNutricional.Galactose,
                        PorcoesPorEmbalagem = informacaoNutricional.PorcoesPorEmbalagem,
                        CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = informacaoNutricional.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem,
                        AltoEmAcucarAdicionado = informacaoNutricional.AltoEmAcucarAdicionado,
                        AltoEmGorduraSaturada = informacaoNutricional.AltoEmGorduraSaturada,
                        AltoEmSodio = informacaoNutricional.AltoEmSodio,
                    }.ProjectedAsDto(informacaoNutricional);
        }

        public static IEnumerable<InformacaoNutricionalDto> ProjectedAsCollectionDto(this IEnumerable<InformacaoNutricional> informacoesNutricionais)
        {
            // The input is copied into a list once; the Select over it is lazy, so each
            // enumeration of the result rebuilds every DTO, and an empty input returns an empty
            // list of the marker type, accepted as IEnumerable<InformacaoNutricionalDto> through
            // covariance.
            List<InformacaoNutricional> _informacoesNutricionais = informacoesNutricionais.ToListEmptyWhenNull();
            if (_informacoesNutricionais.Any())
                return _informacoesNutricionais.Select(informacaoNutricional => informacaoNutricional.ProjectedAsDto());

            return new List<InformacaoNutricionalDtoNull>();
        }

        public static InformacaoNutricional Morfar(this InformacaoNutricionalDto informacaoNutricionalDto)
        {
            // Only the marker type is filtered out here and yields null; any other instance goes
            // through the factory.
            if (!HelperObject.Is<InformacaoNutricionalDtoNull>(informacaoNutricionalDto))
            {
                // Each Setar call matches one property of the initializer in ProjectedAsDto, so a
                // new nutrient field must be added to both lists and to the factory, or it drops
                // out of one direction of the round trip.
                return FluentFactory<InformacaoNutricionalFactory>
                    .Init()
                    .SetarId(informacaoNutricionalDto.Id)
                    .SetarAtivo(informacaoNutricionalDto.Ativo)
                    .SetarVersao(informacaoNutricionalDto.Versao)
                    .SetarCodigo(informacaoNutricionalDto.Codigo)
                    .SetarDescricao(informacaoNutricionalDto.Descricao)
                    .SetarQuantidadePorcao(informacaoNutricionalDto.QuantidadePorcao)
                    .SetarUnidadePorcao(informacaoNutricionalDto.UnidadePorcao)
                    .SetarParteInteiraMedidaCaseira(informacaoNutricionalDto.ParteInteiraMedidaCaseira)
                    .SetarParteDecimalMedidaCaseira(informacaoNutricionalDto.ParteDecimalMedidaCaseira)
                    .SetarMedidaCaseira(informacaoNutricionalDto.MedidaCaseira)
                    .SetarValorEnergetico(informacaoNutricionalDto.ValorEnergetico)
                    .SetarCarboidratos(informacaoNutricionalDto.Carboidratos)
                    .SetarProteinas(informacaoNutricionalDto.Proteinas)
                    .SetarGordurasTotais(informacaoNutricionalDto.GordurasTotais)
                    .SetarGordurasSaturadas(informacaoNutricionalDto.GordurasSaturadas)
                    .SetarGordurasTrans(informacaoNutricionalDto.GordurasTrans)
                    .SetarFibraAlimentar(informacaoNutricionalDto.FibraAlimentar)
                    .SetarSodio(informacaoNutricionalDto.Sodio)
                    .SetarAcucaresTotais(informacaoNutricionalDto.AcucaresTotais)
                    .SetarAcucaresAdicionados(informacaoNutricionalDto.AcucaresAdicionados)
                    .SetarLactose(informacaoNutricionalDto.Lactose)
                    .SetarGalactose(informacaoNutricionalDto.Galactose)
                    .SetarPorcoesPorEmbalagem(informacaoNutricionalDto.PorcoesPorEmbalagem)
                    .SetarCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(informacaoNutricionalDto.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
                    .SetarAltoEmAcucarAdicionado(informacaoNutricionalDto.AltoEmAcucarAdicionado)
                    .SetarAltoEmGorduraSaturada(informacaoNutricionalDto.AltoEmGorduraSaturada)
                    .SetarAltoEmSodio(informacaoNutricionalDto.AltoEmSodio)
                    .Criar();
            }

            // Reached only when the DTO is the marker type.
            return null;
        }
    }
}
