/*
 * Maps the event data of an outgoing movement between DadosEventoDto and the DadosEvento domain
 * object. A missing event is null on the domain side and DadosEventoDtoNull on the DTO side.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class DadosEventoProjection
    {
        public static DadosEvento Morfar(this DadosEventoDto dadosEvento)
        {
            if (dadosEvento.Is<DadosEventoDtoNull>())
                return null;

            // Fields are copied one to one, with the DTO's DescricaoEvento feeding ComDescricao,
            // and Build finishes the object.
            return DadosEvento.Criar()
                              .ComIdEvento(dadosEvento.IdEvento)
                              .ComDescricao(dadosEvento.DescricaoEvento)
                              .ComDataInicial(dadosEvento.DataInicial)
                              .ComDataFinal(dadosEvento.DataFinal)
                              .Build();
        }

        public static DadosEventoDto ProjectedAsDto(this DadosEvento dadosEvento)
        {
            if (dadosEvento.IsNull())
                return new DadosEventoDtoNull();

            // The id and the description become empty strings when null; both dates are copied as
            // they are.
            return new DadosEventoDto
            {
                IdEvento = dadosEvento.IdEvento.ToStringEmptyWhenNull(),
                DescricaoEvento = dadosEvento.DescricaoEvento.ToStringEmptyWhenNull(),
                DataInicial = dadosEvento.DataInicial,
                DataFinal = dadosEvento.DataFinal
            };
        }
    }
}
