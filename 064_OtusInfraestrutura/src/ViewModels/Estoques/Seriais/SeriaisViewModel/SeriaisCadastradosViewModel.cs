/*
 * Exposes the serials of an EstoqueSerialDto as a bindable property. Projection assigns the DTO's
 * serial sequence itself, so the view shows that same sequence.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel
{
    public class SeriaisCadastradosViewModel : ViewModelDtoBase<EstoqueSerialDto>
    {
        public SeriaisCadastradosViewModel(EstoqueSerialDto estoqueSerialDto)
            : base(estoqueSerialDto)
        {
        }

        public IEnumerable<SerialDto> Seriais
        {
            get { return GetProperty(() => Seriais); }
            set { SetProperty(() => Seriais, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Seriais = Dto.Seriais;
        }
    }
}
