/*
 * Serial view model for registering stock. Adding and removing need the base checks plus either
 * initial stock allowed or a DTO with no Id, and any form it creates works on the same DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel
{
    public class SerialCadastroViewModel : SerialViewModelBase
    {
        public SerialCadastroViewModel(EstoqueSerialDto estoqueSerialDto)
            : base(estoqueSerialDto)
        {
        }

        protected override bool PodeAdicionar()
        {
            return base.PodeAdicionar() && (Dto.PodeAdicionarEstoqueInicial || string.IsNullOrEmpty(Dto.Id));
        }

        protected override bool PodeRemover(object arg)
        {
            return base.PodeRemover(arg) && (Dto.PodeAdicionarEstoqueInicial || string.IsNullOrEmpty(Dto.Id));
        }

        public override IFormulario CriarFormulario()
        {
            // The new view model shares this Dto, so edits made in the form land on the same
            // object.
            return new SerialFormulario(new SerialCadastroViewModel(Dto));
        }
    }
}
