/*
 * Describes a barcode field titled "Código de barras tributável" with code 92, built on
 * BarrasViewModel, which handles dto loading and rendering.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CodigoBarrasTributavelViewModel : BarrasViewModel
    {
        public CodigoBarrasTributavelViewModel() { }
        public CodigoBarrasTributavelViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Código de barras tributável"; }
        }

        /// <summary>
        /// This exact string is what the field reports as its property name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "CodigoBarrasTributavel"; }
        }

        public override int Codigo
        {
            get { return 92; }
        }

        /// <summary>
        /// Returns a new instance, so an instance made without a dto can produce dto-backed copies.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CodigoBarrasTributavelViewModel(dto);
        }
    }
}
