/*
 * Date field for a lot's expiry date, derived from DataViewModel, with code 48 and property name
 * DataValidadeLote.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataValidadeLoteViewModel : DataViewModel
    {
        public DataValidadeLoteViewModel() { }
        public DataValidadeLoteViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data de validade do lote"; }
        }

        public override string NomePropriedade
        {
            get { return "DataValidadeLote"; }
        }

        /// <summary>
        /// Fixed per type. It is the same whether the instance came from a dto or the parameterless
        /// constructor.
        /// </summary>
        public override int Codigo
        {
            get { return 48; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataValidadeLoteViewModel(dto);
        }
    }
}
