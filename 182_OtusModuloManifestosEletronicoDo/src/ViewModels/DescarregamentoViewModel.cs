/*
 * Detail view model for the unloading municipalities of a manifest. When a manifest DTO is
 * refreshed, it copies its own DTO into the manifest and then defers to the base. It reports
 * pendencies from whichever view, list or form, is showing.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using
    
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using Infraestrutura.ViewModels;

    #endregion

    public class DescarregamentoViewModel : ViewModelDetalheBase<DescarregamentoDto, DescarregamentoListaViewModel, DescarregamentoFichaViewModel>
    {
        public DescarregamentoViewModel(List<DescarregamentoDto> dto) : base(dto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a manifest is left untouched, and the base update is skipped
            // too.
            if (!(dto is ManifestoEletronicoDocumentoFiscalDto m))
                return;

            // Assigned before the base call, so the base sees the manifest with the current
            // municipalities already attached.
            m.MunicipiosDescarregamento = Dto;

            base.AtualizarDto(ref m);
        }

        public override string[] Pendencies
        {
            get { return IsLista ? ListaDetalheViewModel.Pendencies : FichaDetalheViewModel.Pendencies; }
        }
    }
}
