/*
 * Text field titled "Nome fantasia da transportadora", bound to property name
 * TransportadoraNomeFantasia with code 80, inheriting from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class TransportadoraNomeFantasiaViewModel : TextoViewModel
    {
        public TransportadoraNomeFantasiaViewModel()
        {
        }

        public TransportadoraNomeFantasiaViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Nome fantasia da transportadora";

        public override string NomePropriedade => "TransportadoraNomeFantasia";

        public override int Codigo => 80;

        /// <summary>
        /// Lets an existing instance create a new TransportadoraNomeFantasiaViewModel from a DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new TransportadoraNomeFantasiaViewModel(dto);
        }
    }
}
