/*
 * Date field for a lot's manufacturing date, derived from DataViewModel, with code 47 and property
 * name DataFabricacaoLote.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataFabricacaoLoteViewModel : DataViewModel
    {
        public DataFabricacaoLoteViewModel() { }
        public DataFabricacaoLoteViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data de fabricação do lote"; }
        }

        /// <summary>
        /// Only the name shown here identifies the data this field reports; the title is display
        /// text.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "DataFabricacaoLote"; }
        }
        
        public override int Codigo
        {
            get { return 47; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataFabricacaoLoteViewModel(dto);
        }
    }
}
