/*
 * Maps property data (fiscal registration, CIB code and address) of an outgoing movement between
 * DTO and domain form. Null and DadosImovelDtoNull stand for a missing value on each side.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosImovelProjection
    {
        public static DadosImovel Morfar(this DadosImovelDto dadosImovelDto)
        {
            if (dadosImovelDto.Is<DadosImovelDtoNull>())
                return null;

            // Unlike the delivery projection, the address is passed straight to
            // MorfarEnderecoHistorico without replacing a null Endereco.
            return DadosImovel.Criar()
                              .ComInscricaoFiscalImovel(dadosImovelDto.InscricaoFiscalImovel)
                              .ComCodigoCib(dadosImovelDto.CodigoCib)
                              .ComEndereco(dadosImovelDto.Endereco.MorfarEnderecoHistorico())
                              .Build();
        }

        public static DadosImovelDto ProjectedAsDto(this DadosImovel dadosImovel)
        {
            if (dadosImovel.IsNull())
                return new DadosImovelDtoNull();

            // Text fields become empty strings when null, and the address goes through the history
            // address projection.
            return new DadosImovelDto
            {
                InscricaoFiscalImovel = dadosImovel.InscricaoFiscalImovel.ToStringEmptyWhenNull(),
                CodigoCib = dadosImovel.CodigoCib.ToStringEmptyWhenNull(),
                Endereco = dadosImovel.Endereco.ProjectedEnderecoHistoricoAsDto()
            };
        }
    }
}
