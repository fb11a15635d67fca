/*
 * Converts the IMendes emitter settings between the domain entity and IMendesDto. ProjectedAsDto
 * copies nineteen fields, projecting the UF collection as a DTO collection, and maps an absent
 * entity to IMendesDtoNull. Morfar maps IMendesDtoNull back to null. Otherwise it replays the same
 * nineteen fields through the IMendes.Criar fluent builder. A field added to one direction has to
 * be added to the other, or it is lost on a round trip.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    // The domain class, which the sibling namespace CadastrosProjection.IMendes would hide.
    using IMendes = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.IMendes;

    public static class IMendesProjection
    {
        public static IMendesDto ProjectedAsDto(this IMendes iMendes)
        {
            // The cast on the null-object branch gives both arms of the conditional the common
            // type IMendesDto. Text fields pass through ToStringEmptyWhenNull here, and
            // CaracteristicasTributarias through ToListEmptyWhenNull. The remaining values are
            // assigned as they are.
            return iMendes.IsNotNull() ?
                new IMendesDto
                {
                    TipoAtividade = iMendes.TipoAtividade,
                    RegimeEspecial = iMendes.RegimeEspecial,
                    CodigoFaixa = iMendes.CodigoFaixa,
                    Perfil = iMendes.Perfil,
                    CnpjRevenda = iMendes.CnpjRevenda.ToStringEmptyWhenNull(),
                    RazaoSocialRevenda = iMendes.RazaoSocialRevenda.ToStringEmptyWhenNull(),
                    TelefoneRevenda = iMendes.TelefoneRevenda.ToStringEmptyWhenNull(),
                    EmailRevenda = iMendes.EmailRevenda.ToStringEmptyWhenNull(),
                    ValorImplantacao = iMendes.ValorImplantacao,
                    ValorMensalidade = iMendes.ValorMensalidade,
                    AssumirTributacaoParaTodosOsTiposDePessoa = iMendes.AssumirTributacaoParaTodosOsTiposDePessoa,
                    CnaeCaracTrib = iMendes.CnaeCaracTrib,
                    SubstitutoDoIcms = iMendes.SubstitutoDoIcms,
                    Ufs = iMendes.UFs.ProjectedAsCollectionDto(),
                    CaracteristicasTributarias = iMendes.CaracteristicasTributarias.ToListEmptyWhenNull(),
                    FinalidadeMercadoria = iMendes.FinalidadeMercadoria,
                    ProduzidaZonaFrancaManaus = iMendes.ProduzidaZonaFrancaManaus,
                    Cnae = iMendes.Cnae.ToStringEmptyWhenNull(),
                    SanearProdutosSemCodigoBarras = iMendes.SanearProdutosSemCodigoBarras
                }
            : (IMendesDto)new IMendesDtoNull();
        }

        /// <summary>
        /// A DTO that is not the null object is passed on field by field with no checks made here.
        /// </summary>
        public static IMendes Morfar(this IMendesDto iMendesDto)
        {
            // The builder calls follow the same order as the fields in ProjectedAsDto, which makes
            // a missed field easy to spot when comparing the two. Ufs go back through
            // MorfarCollection, while CaracteristicasTributarias is passed exactly as the DTO
            // holds it. (IMendes)null gives the null arm the entity type.
            return iMendesDto.Is<IMendesDtoNull>()
                        ? (IMendes)null
                        : IMendes.Criar()
                            .ComTipoAtividade(iMendesDto.TipoAtividade)
                            .ComRegimeEspecial(iMendesDto.RegimeEspecial)
                            .ComCodigoFaixa(iMendesDto.CodigoFaixa)
                            .ComPerfil(iMendesDto.Perfil)
                            .ComCnpjRevenda(iMendesDto.CnpjRevenda)
                            .ComRazaoSocialRevenda(iMendesDto.RazaoSocialRevenda)
                            .ComTelefoneRevenda(iMendesDto.TelefoneRevenda)
                            .ComEmailRevenda(iMendesDto.EmailRevenda)
                            .ComValorImplantacao(iMendesDto.ValorImplantacao)
                            .ComValorMensalidade(iMendesDto.ValorMensalidade)
                            .ComAssumirTributacaoParaTodosOsTiposDePessoa(iMendesDto.AssumirTributacaoParaTodosOsTiposDePessoa)
                            .ComCnaeCaracTrib(iMendesDto.CnaeCaracTrib)
                            .ComSubstitutoDoIcms(iMendesDto.SubstitutoDoIcms)
                            .ComUfs(iMendesDto.Ufs.MorfarCollection())
                            .ComCaracteristicasTributarias(iMendesDto.CaracteristicasTributarias)
                            .ComFinalidadeMercadoria(iMendesDto.FinalidadeMercadoria)
                            .ComProduzidaZonaFrancaManaus(iMendesDto.ProduzidaZonaFrancaManaus)
                            .ComCnae(iMendesDto.Cnae)
                            .ComSanearProdutosSemCodigoBarras(iMendesDto.SanearProdutosSemCodigoBarras);
        }
    }
}
