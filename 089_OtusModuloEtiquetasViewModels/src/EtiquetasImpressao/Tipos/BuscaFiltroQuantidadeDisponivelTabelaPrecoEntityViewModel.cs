using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{

    /// <summary>
    /// Handles a single selection of an entity from the given view. The chosen entity's Id is
    /// stored as Referencia and its ToText as the reference description.
    /// </summary>
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<T> : BuscaFiltroQuantidadeDisponivelTabelaPrecoViewModelBase where T : EntityBaseDto
    {
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel(string view) : base(view) { }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<T>(View, (dto => { this.Referencia = dto.Id; this.DescricaoReferencia = dto.ToText; }), true);
        }
    }
}
