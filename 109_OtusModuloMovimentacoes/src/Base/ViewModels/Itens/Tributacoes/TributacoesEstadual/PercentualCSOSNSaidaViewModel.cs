/*
 * Percentage view model for the intrastate CSOSN path: its situation picker uses the
 * "CSOSNListaView" list, is titled "CSOSN", and returns CSOSNDto entries. It derives from
 * PercentualViewModel, not from the interstate class, so it does not use
 * PercentualInterestadualFactory.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualCSOSNSaidaViewModel : PercentualViewModel
    {
        public PercentualCSOSNSaidaViewModel(ItemDto dto) : base(dto)
        {
        }

        public override string SituacaoTributariaListaView
        {
            get { return "CSOSNListaView"; }
        }

        public override string TituloLista
        {
            get { return "CSOSN"; }
        }

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // Pairs the list key with CSOSNDto and a callback that stores the picked entry in
            // SituacaoTributaria.
            return new SelecaoCommandParameter<CSOSNDto>(SituacaoTributariaListaView,
                situacaoTributaria => SituacaoTributaria = situacaoTributaria, true);
        }
    }
}
