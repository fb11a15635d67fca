/*
 * Date field for the print date, derived from DataViewModel, with code 43 and property name
 * DataImpressao.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataImpressaoViewModel : DataViewModel
    {
        public DataImpressaoViewModel() { }
        public DataImpressaoViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data de impressão"; }
        }

        public override string NomePropriedade
        {
            get { return "DataImpressao"; }
        }

        /// <summary>
        /// Fixed per type. It is the same whether the instance came from a dto or the parameterless
        /// constructor.
        /// </summary>
        public override int Codigo
        {
            get { return 43; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataImpressaoViewModel(dto);
        }
    }
}
