/*
 * Entry-side view model for an item's CST IBS/CBS percentage: it supplies the selection list view
 * name and title, and builds the command parameter that opens that list and stores the chosen
 * entry.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Movimentacoes.Base.Itens.Tributacoes.TributacoesIcms;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualCSTIBSCBSEntradaViewModel : PercentualReformaTributariaViewModel
    {
        public PercentualCSTIBSCBSEntradaViewModel(ItemDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        public override string SituacaoTributariaListaView => "CSTIBSCBSListaView";
        public override string TituloLista => "CST IBS/CBS";

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // The lambda stores the CSTIBSCBSDto picked in the list into SituacaoTributaria. The
            // view name comes from the SituacaoTributariaListaView override above, so the list
            // opened and the name reported stay the same.
            return new SelecaoCommandParameter<CSTIBSCBSDto>(SituacaoTributariaListaView, situacaoTributaria => { SituacaoTributaria = situacaoTributaria; }, true);
        }
    }
}
