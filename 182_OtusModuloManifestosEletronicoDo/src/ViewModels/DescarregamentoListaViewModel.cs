/*
 * List side of the unloading-municipality detail: it hands its DTO collection to the shared
 * list-detail base, which pairs each entry with a DescarregamentoFichaViewModel.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using

    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using Infraestrutura.ViewModels;

    #endregion

    public class DescarregamentoListaViewModel : ListaDetalheManutencaoBase<DescarregamentoDto, DescarregamentoFichaViewModel>
    {
        public DescarregamentoListaViewModel(IEnumerable<DescarregamentoDto> dtos) : base(dtos)
        {
        }
    }
}
