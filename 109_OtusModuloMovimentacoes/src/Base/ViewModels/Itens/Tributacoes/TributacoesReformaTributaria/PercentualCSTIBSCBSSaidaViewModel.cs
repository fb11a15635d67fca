/*
 * Exit-side view model for an item's CST IBS/CBS percentage. Its body matches
 * PercentualCSTIBSCBSEntradaViewModel: the same list view name, title and selection command
 * parameter, with only the class name differing.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Globalization.I18N;
using Otus.Modulo.Movimentacoes.Base.Itens.Tributacoes.TributacoesIcms;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualCSTIBSCBSSaidaViewModel : PercentualReformaTributariaViewModel
    {
        public PercentualCSTIBSCBSSaidaViewModel(ItemDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        public override string SituacaoTributariaListaView => "CSTIBSCBSListaView";
        public override string TituloLista => "CST IBS/CBS";

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // Picking an entry in CSTIBSCBSListaView assigns it to SituacaoTributaria through the
            // lambda. The view name reuses SituacaoTributariaListaView rather than repeating the
            // literal, so changing the override changes both.
            return new SelecaoCommandParameter<CSTIBSCBSDto>(SituacaoTributariaListaView, situacaoTributaria => { SituacaoTributaria = situacaoTributaria; }, true);
        }
    }
}
