/*
 * Converts card-administrator aggregates into DTOs and back, walking three levels: the
 * administrator, its networks (Rede) and each network's fees (Taxa). In the DTO direction, missing
 * objects become null-object DTO subclasses and null strings become empty strings. The Morfar
 * direction rebuilds domain objects through factories and fluent builders, and it returns null for
 * those null-object DTOs. Every collection helper first turns a possibly null sequence into a
 * list, so a null input and an empty input both yield an empty sequence.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class AdministradoraCartaoProjection
    {
        public static AdministradoraCartaoDto ProjectedAsDto(this AdministradoraCartao administradoraCartao)
        {
            // The null test comes first so that Redes is never read from a null object. An
            // administrator with no networks is also treated as absent and gets
            // AdministradoraCartaoDtoNull. The DTO's Redes list is then filled from RedesTaxas,
            // not from the Redes collection tested here.
            if (!administradoraCartao.IsNull() && administradoraCartao.Redes.Any())
            {
                return new AdministradoraCartaoDto
                {
                    Redes = administradoraCartao.RedesTaxas.ProjectedAsCollectionDto(),
                    CodigoEstabelecimento = administradoraCartao.CodigoEstabelecimento.ToStringEmptyWhenNull(),
                    SerialPos = administradoraCartao.SerialPos.ToStringEmptyWhenNull(),
                };
            }

            return new AdministradoraCartaoDtoNull();
        }

        private static IEnumerable<RedeDto> ProjectedAsCollectionDto(this IEnumerable<Rede> redes)
        {
            var redesList = redes.ToListEmptyWhenNull();

            if (redesList.Any())
            {
                // ToList runs the projection once, so callers that enumerate the result several
                // times get the same RedeDto instances each time.
                var result = redesList.Select(x => x.ProjectedAsDto()).ToList();

                return result;
            }

            return Enumerable.Empty<RedeDto>();
        }

        private static RedeDto ProjectedAsDto(this Rede rede)
        {
            // There is no null check here, so every Rede that reaches this method is read
            // directly. Its Taxas go through the fee collection projection below.
            return new RedeDto
            {
                Descricao = rede.Descricao.ToStringEmptyWhenNull(),
                Taxas = rede.Taxas.ProjectedAsCollectionDto(),
                CarteiraDigital = rede.CarteiraDigital,
                IsCredito = rede.IsCredito,
                IsDebito = rede.IsDebito
            };
        }

        public static IEnumerable<TaxaDto> ProjectedAsCollectionDto(this IEnumerable<Taxa> taxas)
        {
            var taxasList = taxas.ToListEmptyWhenNull();

            // The Select is returned without being materialized, so each enumeration of the result
            // projects the fees again and creates new TaxaDto objects.
            if (taxasList.Any())
                return taxasList.Select(x => x.ProjectedAsDto());

            // IEnumerable covariance lets an empty sequence of the TaxaDtoNull subtype be returned
            // as IEnumerable<TaxaDto>; it still contains no elements.
            IEnumerable<TaxaDto> emptyList = Enumerable.Empty<TaxaDtoNull>();

            return emptyList;
        }

        public static TaxaDto ProjectedAsDto(this Taxa taxa)
        {
            if (!taxa.IsNull())
            {
                var taxaDto = new TaxaDto
                {
                    Debito = taxa.Debito,
                    DebitoParcelado = taxa.DebitoParcelado,
                    PercentualTaxa = taxa.PercentualTaxa,
                    DiasRecebimento = taxa.DiasRecebimento,

                    NumeroParcelas = taxa.To<Credito>()?.NumeroParcelas
                        ?? taxa.To<DebitoParcelado>()?.NumeroParcelas
                        ?? 0,

                    RecebimentoParcelado = taxa.To<Credito>()?.RecebimentoParcelado
                        ?? taxa.To<DebitoParcelado>()?.RecebimentoParcelado
                        ?? false,

                    CreditoAVista = taxa is CreditoAVista,
                    Descricao = taxa.Descricao.ToStringEmptyWhenNull(),
                    TipoTaxa = taxa.TipoTaxa
                };

                return taxaDto;
            }

            return new TaxaDtoNull();
        }

        public static AdministradoraCartao Morfar(this AdministradoraCartaoDto administradoraCartaoDto)
        {
            // Only the null-object subclass is turned away, and it maps to null. A missing
            // administrator therefore goes to AdministradoraCartaoDtoNull and comes back as null.
            if (!administradoraCartaoDto.Is<AdministradoraCartaoDtoNull>())
            {
                return AdministradoraCartaoFactory
                    .Init()

                    .SetarRedes(administradoraCartaoDto.Redes.MorfarCollection())
                    .SetarCodigoEstabelecimento(administradoraCartaoDto.CodigoEstabelecimento)
                    .SetarSerialPos(administradoraCartaoDto.SerialPos)

                    .Criar();
            }

            return null;
        }

        private static IEnumerable<Rede> MorfarCollection(this IEnumerable<RedeDto> redes)
        {
            var redesList = redes.ToListEmptyWhenNull();

            if (redesList.Any())
                return redesList.Select(x => x.Morfar());

            return Enumerable.Empty<Rede>();
        }

        private static Rede Morfar(this RedeDto redeDto)
        {
            // The fees are converted through MorfarCollection, so a TaxaDtoNull entry in
            // redeDto.Taxas becomes a null entry in the rebuilt network's fees.
            return Rede.Criar()
                .ComDescricao(redeDto.Descricao)
                .ComTaxas(redeDto.Taxas.MorfarCollection())
                .ComCarteiraDigital(redeDto.CarteiraDigital)
                .ComIsCredito(redeDto.IsCredito)
                .ComIsDebito(redeDto.IsDebito);
        }

        public static IEnumerable<Taxa> MorfarCollection(this IEnumerable<TaxaDto> taxas)
        {
            var taxasList = taxas.ToListEmptyWhenNull();

            if (taxasList.Any())
                return taxasList.Select(x => x.Morfar());

            return Enumerable.Empty<Taxa>();
        }

        public static Taxa Morfar(this TaxaDto taxaDto)
        {
            // Both checks are needed: IsNull covers a missing reference, and Is<TaxaDtoNull>
            // covers the placeholder that ProjectedAsDto returns for a missing fee.
            if (!taxaDto.IsNull() && !taxaDto.Is<TaxaDtoNull>())
            {
                // Unlike the projection, no type test is done here. NumeroParcelas,
                // RecebimentoParcelado, Debito, DebitoParcelado and CreditoAVista all go to the
                // factory as plain values.
                return TaxaFactory
                    .Init()

                    .SetarPercentualTaxa(taxaDto.PercentualTaxa)
                    .SetarDiasRecebimento(taxaDto.DiasRecebimento)
                    .SetarNumeroParcelas(taxaDto.NumeroParcelas)
                    .SetarRecebimentoParcelado(taxaDto.RecebimentoParcelado)
                    .SetarDebito(taxaDto.Debito)
                    .SetarDebitoParcelado(taxaDto.DebitoParcelado)
                    .SetarCreditoAVista(taxaDto.CreditoAVista)
                    .SetarTipoTaxa(taxaDto.TipoTaxa)

                    .Criar();
            }

            return null;
        }
    }
}
