/*
 * Describes a BarrasViewModel field showing the internal code in barcode form, identified by code
 * 40 and property name CodigoInternoFormatoCodigoBarra.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CodigoInternoFormatoCodigoBarraViewModel : BarrasViewModel
    {
        public CodigoInternoFormatoCodigoBarraViewModel() { }
        public CodigoInternoFormatoCodigoBarraViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Código interno (Formato de código de barras)"; }
        }

        public override string NomePropriedade
        {
            get { return "CodigoInternoFormatoCodigoBarra"; }
        }

        public override int Codigo
        {
            get { return 40; }
        }

        /// <summary>
        /// Creates a new instance from the dto rather than filling this one, so the parameterless
        /// instance can serve only as a creator.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CodigoInternoFormatoCodigoBarraViewModel(dto);
        }
    }
}
