/*
 * Lists supplier-product relations for editing, opening the edit screen by its type name and
 * adding an inactive-records option to the search. It also offers a command that clears all
 * relation items for the selected row's supplier through the module service. That command is
 * enabled only for support or reseller users and asks for confirmation first.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RelacoesProdutoFornecedor.Views;
using System;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorListaViewModel : ListaEntityAtualizar<RelacaoProdutoFornecedorDto, IRelacaoProdutoFornecedorModuleService, RelacaoProdutoFornecedorViewModel, RelacaoProdutoFornecedor>
    {
        public RelacaoProdutoFornecedorListaViewModel(ISessao sessao, IWService service, IEntityAtivos<RelacaoProdutoFornecedorDto, IRelacaoProdutoFornecedorModuleService> ativos, 
            IEntityInativos<RelacaoProdutoFornecedorDto, IRelacaoProdutoFornecedorModuleService> inativos)
            : base(sessao, service, typeof(RelacaoProdutoFornecedorFichaAtualizarView).Name, ativos)
        {
            // The inactive option is added to the search through a cast to OpcaoBase; an object of
            // another type becomes null there.
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
            LimparRelacaoProdutosFornecedorCommand = new DelegateCommand(LimparRelacaoProdutosFornecedor, PodeLimparRelacaoProdutosFornecedor);
        }

        private void LimparRelacaoProdutosFornecedor()
        {
            // Any answer other than Yes leaves the data unchanged.
            var result = DialogoFactory.MostrarDialogoSimNao("Deseja remover os itens da relação com esse fornecedor");
            if (result != MessageBoxResult.Yes)
                return;

            try
            {
                // The supplier comes from the selected row's DTO, so the call needs a selected row
                // with a supplier.
                var dto = Itens.ObterDtoItemSelecionado() as RelacaoProdutoFornecedorDto;
                DadosSistema.GetService().Canal<IRelacaoProdutoFornecedorModuleService>(
                    service =>
                    {
                        service.LimparRelacaoProdutosFornecedor(dto.Fornecedor.Id);
                    });
                // The success message appears only when the service call returns without throwing.
                DialogoFactory.MostrarDialogoConfirma("Itens da relação com esse fornecedor removida com sucesso");
            }
            catch (Exception ex)
            {
                // Any failure from the selection or the service call is shown to the user here
                // instead of propagating.
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        private bool PodeLimparRelacaoProdutosFornecedor()
        {
            // The command's CanExecute; other users see the command disabled.
            return DadosSistema.UsuarioSuporteLogado || DadosSistema.UsuarioRevendaLogado;
        }

        public ICommand LimparRelacaoProdutosFornecedorCommand { get; set; }
    }
}
