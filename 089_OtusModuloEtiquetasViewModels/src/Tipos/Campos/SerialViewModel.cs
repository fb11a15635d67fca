/*
 * Text field titled "Serial", whose property name is also Serial, with code 46, built on
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class SerialViewModel : TextoViewModel
    {
        public SerialViewModel()
        {
        }

        public SerialViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Serial";

        public override string NomePropriedade => "Serial";

        public override int Codigo => 46;

        /// <summary>
        /// Wraps the given DTO in a new SerialViewModel.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new SerialViewModel(dto);
        }
    }
}
