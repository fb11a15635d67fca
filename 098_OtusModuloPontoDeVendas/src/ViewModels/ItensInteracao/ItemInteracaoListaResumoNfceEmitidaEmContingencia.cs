/*
 * Interaction item holding a list of ResumoNfceTransmitidaDto summaries, cleared through the
 * list's own Limpar.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaResumoNfceEmitidaEmContingencia : ItemInteracaoBase<ItemInteracaoListaResumoNfceEmitidaEmContingencia, Lista<ResumoNfceTransmitidaDto>>
    {
        public ItemInteracaoListaResumoNfceEmitidaEmContingencia()
        {
        }

        public ItemInteracaoListaResumoNfceEmitidaEmContingencia(string descricao, Lista<ResumoNfceTransmitidaDto> valor) : base(descricao, valor)
        {
        }

        public override void Limpar()
        {
            // Valor must be non-null when this runs, since the call is made directly on it.
            Valor.Limpar();
        }
    }
}
