/*
 * Date field, derived from DataViewModel, for the production order's completion date. It is
 * identified by code 49 and property name DataConclusaoOrdemProducao.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DataConclusaoOrdemProducaoViewModel : DataViewModel
    {
        public DataConclusaoOrdemProducaoViewModel() { }
        public DataConclusaoOrdemProducaoViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Data de conclusão da ordem de produção"; }
        }

        public override string NomePropriedade
        {
            get { return "DataConclusaoOrdemProducao"; }
        }

        /// <summary>
        /// Fixed identifier for this field type. Every instance, whether created from a dto or not,
        /// returns the same value.
        /// </summary>
        public override int Codigo
        {
            get { return 49; }
        }

        /// <summary>
        /// Factory that builds a new field of this type from a stored dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DataConclusaoOrdemProducaoViewModel(dto);
        }
    }
}
