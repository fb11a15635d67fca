/*
 * Editable form over an MDF-e DTO with a single closing tab. That tab holds a fresh
 * EncerrarMdfeViewModel rather than one built from the given DTO.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class EncerrarMdfeFormulario : FormularioEditavel<ManifestoEletronicoDocumentoFiscalDto>
    {
        #region Construtores

        public EncerrarMdfeFormulario(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new EncerrarMdfeAbaViewModel(new EncerrarMdfeViewModel()));
        }

        #endregion
    }
}
