/*
 * Time field for the print time, derived from HoraViewModel, with code 44 and property name
 * HoraImpressao.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class HoraImpressaoViewModel : HoraViewModel
    {
        public HoraImpressaoViewModel() { }
        public HoraImpressaoViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Hora de impressão"; }
        }

        public override string NomePropriedade
        {
            get { return "HoraImpressao"; }
        }

        /// <summary>
        /// Fixed per type. It is the same whether the instance came from a dto or the parameterless
        /// constructor.
        /// </summary>
        public override int Codigo
        {
            get { return 44; }
        }

        /// <summary>
        /// Creates a new field of this type initialised from the dto.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new HoraImpressaoViewModel(dto);
        }
    }
}
