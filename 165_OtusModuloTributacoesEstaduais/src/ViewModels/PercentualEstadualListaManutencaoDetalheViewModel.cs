/*
 * Editable list of state tax entries that wraps each UFTributacaoViewModel in a
 * PercentualEstadualFichaManutencaoDetalheViewModel row.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualEstadualListaManutencaoDetalheViewModel : ListaDetalheManutencaoBase<UFTributacaoViewModel, PercentualEstadualFichaManutencaoDetalheViewModel>
    {
        public PercentualEstadualListaManutencaoDetalheViewModel(IEnumerable<UFTributacaoViewModel> dtos) : base(dtos)
        {
        }
    }
}
