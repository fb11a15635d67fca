/*
 * Percentage view model for the interstate CST ICMS path: its picker uses the "CSTICMSListaView"
 * list, is titled "CST ICMS", and returns CSTICMSDto entries. It inherits the interstate rebuild
 * in OnAlterouCst, so a new pick replaces the child view model.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualICMSSaidaInterestadualViewModel : PercentualInterestadualViewModel
    {
        public PercentualICMSSaidaInterestadualViewModel(ItemDto dto) : base(dto)
        {
        }

        public override string SituacaoTributariaListaView
        {
            get { return "CSTICMSListaView"; }
        }

        public override string TituloLista
        {
            get { return "CST ICMS"; }
        }

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // Pairs the list key with CSTICMSDto and a callback that stores the picked entry in
            // SituacaoTributaria.
            return new SelecaoCommandParameter<CSTICMSDto>(SituacaoTributariaListaView,
                situacaoTributaria => SituacaoTributaria = situacaoTributaria, true);
        }
    }
}
