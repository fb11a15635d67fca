/*
 * Maps construction-work data of an outgoing movement between DadosObraDto and DadosObra, with
 * null on the domain side and DadosObraDtoNull on the DTO side representing absence. The Cno and
 * Art values are each paired with their own NaoSeAplica flag, which is copied unchanged in both
 * directions.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosObraProjection
    {
        public static DadosObra Morfar(this DadosObraDto dadosObraDto)
        {
            if (dadosObraDto.Is<DadosObraDtoNull>())
                return null;

            // The address is passed to MorfarEnderecoHistorico as it comes from the DTO. The other
            // fields, including DataInicio, are copied one to one before Build.
            return DadosObra.Criar()
                            .ComDescricaoObra(dadosObraDto.DescricaoObra)
                            .ComCno(dadosObraDto.Cno)
                            .ComCnoNaoSeAplica(dadosObraDto.CnoNaoSeAplica)
                            .ComArt(dadosObraDto.Art)
                            .ComArtNaoSeAplica(dadosObraDto.ArtNaoSeAplica)
                            .ComEndereco(dadosObraDto.Endereco.MorfarEnderecoHistorico())
                            .ComDataInicio(dadosObraDto.DataInicio)
                            .Build();
        }

        public static DadosObraDto ProjectedAsDto(this DadosObra dadosObra)
        {
            if (dadosObra.IsNull())
                return new DadosObraDtoNull();

            // Only the three text fields become empty strings when null; the two flags and the
            // start date are copied unchanged.
            return new DadosObraDto
            {
                DescricaoObra = dadosObra.DescricaoObra.ToStringEmptyWhenNull(),
                Cno = dadosObra.Cno.ToStringEmptyWhenNull(),
                CnoNaoSeAplica = dadosObra.CnoNaoSeAplica,
                Art = dadosObra.Art.ToStringEmptyWhenNull(),
                ArtNaoSeAplica = dadosObra.ArtNaoSeAplica,
                Endereco = dadosObra.Endereco.ProjectedEnderecoHistoricoAsDto(),
                DataInicio = dadosObra.DataInicio
            };
        }
    }
}
