/*
 * View model for a list of hospitalisation DTOs that copies them into Itens when projected.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class InternacaoViewModel : ViewModelDtoBase<IEnumerable<InternacaoDto>>
    {
        public IEnumerable<InternacaoDto> Itens { get; set; }

        public InternacaoViewModel(IEnumerable<InternacaoDto> dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Itens = Dto;
        }

        /// <summary>
        /// Itens is set only by ProjectedAsViewModel, so this must not be read before that call.
        /// </summary>
        public bool PossuiItemNalista => Itens.Any();

        /// <summary>
        /// Always valid, so this tab never blocks saving.
        /// </summary>
        public override bool Valido => true;
    }
}
