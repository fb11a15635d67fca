/*
 * Date field for the last purchase date, derived from DataViewModel, with code 39 and property
 * name DataUltimaCompra.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataUltimaCompraViewModel : DataViewModel
    {
        public DataUltimaCompraViewModel() { }
        public DataUltimaCompraViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data última compra"; }
        }
        
        /// <summary>
        /// Only this exact string names the data the field reports; the accented title is display
        /// text.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "DataUltimaCompra"; }
        }
        
        public override int Codigo
        {
            get { return 39; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataUltimaCompraViewModel(dto);
        }
    }
}
