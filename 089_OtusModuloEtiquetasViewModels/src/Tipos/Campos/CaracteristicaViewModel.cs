/*
 * Defines a text field labelled Característica with property name Caracteristica and code 3.
 * TextoViewModel gives it font, colour, alignment and printing, so the class only supplies
 * identity values.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CaracteristicaViewModel : TextoViewModel
    {
        public CaracteristicaViewModel() { }
        public CaracteristicaViewModel(CampoEtiquetaDto dto) : base(dto) { }
   
        public override string Titulo
        {
            get { return "Característica"; }
        }

        public override string NomePropriedade
        {
            get { return "Caracteristica"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto copies this into CodigoCampo, so changing it changes how
        /// saved fields of this type are stored.
        /// </summary>
        public override int Codigo
        {
            get { return 3; }
        }

        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CaracteristicaViewModel(dto);
        }
    }
}
