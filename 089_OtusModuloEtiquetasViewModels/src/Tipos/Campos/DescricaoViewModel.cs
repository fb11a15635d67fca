/*
 * Label field shown as "Descrição", with property name Descricao and code 1; all other behaviour
 * is inherited from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DescricaoViewModel : TextoViewModel
    {
        public DescricaoViewModel()
        {
        }

        public DescricaoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Descrição";

        public override string NomePropriedade => "Descricao";

        public override int Codigo => 1;

        /// <summary>
        /// Used through an existing instance to wrap the given DTO in a new DescricaoViewModel.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DescricaoViewModel(dto);
        }
    }
}
