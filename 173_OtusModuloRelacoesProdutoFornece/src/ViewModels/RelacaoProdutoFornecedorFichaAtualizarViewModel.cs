/*
 * Edit-screen view model for a supplier-product relation. It only fixes the relation DTO, its view
 * model and the module service contract as the base class's type arguments, and passes the service
 * on.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorFichaAtualizarViewModel : FichaBaseAtualizar<RelacaoProdutoFornecedorDto, RelacaoProdutoFornecedorViewModel, IRelacaoProdutoFornecedorModuleService>
    {
        public RelacaoProdutoFornecedorFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
