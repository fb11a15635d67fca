/*
 * Text field for the internal code, with code 2. Loading from and saving to the dto is handled by
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CodigoInternoViewModel : TextoViewModel
    {
        public CodigoInternoViewModel() { }
        public CodigoInternoViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Código interno"; }
        }
        
        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "CodigoInterno"; }
        }

        public override int Codigo
        {
            get { return 2; }
        }

        /// <summary>
        /// Creates a new field of this type carrying the dto's layout and text settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CodigoInternoViewModel(dto);
        }
    }
}
