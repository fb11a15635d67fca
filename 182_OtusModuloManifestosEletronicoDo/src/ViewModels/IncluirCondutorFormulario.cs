/*
 * Form that edits a manifest through one tab, the driver-inclusion tab, built around the same
 * manifest DTO.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using

    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    
    #endregion

    public class IncluirCondutorFormulario : FormularioEntity<ManifestoEletronicoDocumentoFiscalDto>
    {
        public IncluirCondutorFormulario(ManifestoEletronicoDocumentoFiscalDto dto ) : 
            base(dto)
        {
            // The tab is created in the constructor, so the form is complete as soon as it is
            // constructed.
            CriarAba();          
        }

        private void CriarAba()
        {                     
            AdicionarProjetarAbas(new IncluirCondutorAbaViewModel(new IncluirCondutorViewModel(Dto)));                       
        }
    }
}
