/*
 * Text field titled "Documento da transportadora", mapped to property name TransportadoraDocumento
 * and code 81, deriving from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class TransportadoraDocumentoViewModel : TextoViewModel
    {
        public TransportadoraDocumentoViewModel()
        {
        }

        public TransportadoraDocumentoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Documento da transportadora";

        public override string NomePropriedade => "TransportadoraDocumento";

        public override int Codigo => 81;

        /// <summary>
        /// Produces a new TransportadoraDocumentoViewModel wrapping the supplied DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new TransportadoraDocumentoViewModel(dto);
        }
    }
}
