/*
 * Text field titled "Nome da transportadora", with property name TransportadoraNome and code 79,
 * built on TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class TransportadoraNomeViewModel : TextoViewModel
    {
        public TransportadoraNomeViewModel()
        {
        }

        public TransportadoraNomeViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Nome da transportadora";

        public override string NomePropriedade => "TransportadoraNome";

        public override int Codigo => 79;

        /// <summary>
        /// Returns a new TransportadoraNomeViewModel around the given DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new TransportadoraNomeViewModel(dto);
        }
    }
}
