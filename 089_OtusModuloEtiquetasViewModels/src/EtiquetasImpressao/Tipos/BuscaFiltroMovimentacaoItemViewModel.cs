/*
 * Supplies a selection command typed by the DTO parameter T, built on the View held by the base
 * class. The base receives the view name the caller passes to the constructor, unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroMovimentacaoItemViewModel<T> : BuscaFiltroQuantidadeDisponivelViewModelBase where T : BaseDto
    {
        public BuscaFiltroMovimentacaoItemViewModel(string view) : base(view)
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<T>(View, p =>
            {
            }, true);
        }
    }
}
