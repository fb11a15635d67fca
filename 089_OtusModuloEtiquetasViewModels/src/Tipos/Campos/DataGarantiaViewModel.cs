/*
 * Date field for an object's warranty date, derived from DataViewModel, identified by code 63.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataGarantiaViewModel : DataViewModel
    {
        public DataGarantiaViewModel() { }
        public DataGarantiaViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data de garantia do objeto"; }
        }

        /// <summary>
        /// This property name differs from the title's wording and is returned exactly as written.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "DataGarantia"; }
        }

        public override int Codigo
        {
            get { return 63; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataGarantiaViewModel(dto);
        }
    }
}
