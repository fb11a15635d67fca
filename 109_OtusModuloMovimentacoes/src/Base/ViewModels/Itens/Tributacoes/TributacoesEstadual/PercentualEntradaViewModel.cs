/*
 * Percentage view model for entry movements: its picker uses the generic
 * "SituacaoTributariaListaView" list, titled "CST ICMS/CSOSN", so it returns SituacaoTributariaDto
 * instead of one of the narrower CST or CSOSN types.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualEntradaViewModel : PercentualViewModel
    {
        public PercentualEntradaViewModel(ItemDto dto) : base(dto)
        {
        }

        public override string SituacaoTributariaListaView
        {
            get { return "SituacaoTributariaListaView"; }
        }

        public override string TituloLista
        {
            get { return "CST ICMS/CSOSN"; }
        }

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // The generic argument must match the list: this list yields SituacaoTributariaDto,
            // and the callback writes the pick into SituacaoTributaria.
            return new SelecaoCommandParameter<SituacaoTributariaDto>(SituacaoTributariaListaView,
                situacaoTributaria => SituacaoTributaria = situacaoTributaria, true);
        }
    }
}
