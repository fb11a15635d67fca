/*
 * Describes a barcode field titled "Código de barras" with code 16. All layout and rendering
 * behaviour comes from BarrasViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CodigoBarrasViewModel : BarrasViewModel
    {
        public CodigoBarrasViewModel() { }
        public CodigoBarrasViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Código de barras"; }
        }

        /// <summary>
        /// The string is singular, CodigoBarra, and differs from the class name. It stands as
        /// written.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "CodigoBarra"; }
        }

        public override int Codigo
        {
            get { return 16; }
        }

        /// <summary>
        /// Factory that builds a fresh field of this type from a stored dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CodigoBarrasViewModel(dto);
        }
    }
}
