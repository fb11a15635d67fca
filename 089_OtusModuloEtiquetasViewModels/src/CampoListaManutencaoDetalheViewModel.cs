/*
 * List-detail view model for field entries that pairs CampoEtiquetaViewModel items with
 * CampoFichaManutencaoDetalheViewModel as their detail type, with all behaviour coming from the
 * generic base.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Dto.Model.Auxiliares.Produtos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class CampoListaManutencaoDetalheViewModel :
        ListaDetalheManutencaoBase<CampoEtiquetaViewModel, CampoFichaManutencaoDetalheViewModel>
    {
        public CampoListaManutencaoDetalheViewModel(
            IEnumerable<CampoEtiquetaViewModel> dtos) : base(dtos)
        {
        }
    }
}
