/*
 * Lets the user add a typed quantity to a container product's stock after a yes/no confirmation,
 * then sends the resulting total to the product service. The constructor wires the adjust command
 * to AjustarQuantidadeVasilhame, guarded by PodeAjustarQuantidadeVasilhame. ProjectedAsViewModel
 * loads the DTO given at construction into Vasilhame and clears the quantity, so it must run
 * before the command can use Vasilhame.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames
{
    public class ControleVasilhameAjusteViewModel :
        Otus.Infraestrutura.ViewModels.ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba,
        IViewModelBase
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }

        public ControleVasilhameAjusteViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
            AjustarQuantidadeVasilhameCommand = new DelegateCommand(AjustarQuantidadeVasilhame,
                PodeAjustarQuantidadeVasilhame);
        }

        /// <summary>
        /// Enabled only when the session holds the PermitirAjustarEstoqueVasilhame right on
        /// ProdutoServico and the typed quantity is strictly positive, so zero or negative entries
        /// keep the command disabled.
        /// </summary>
        private bool PodeAjustarQuantidadeVasilhame()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, PermitirAjustarEstoqueVasilhame>() &&
                   QuantidadeAAlterar > 0;
        }

        public ProdutoServicoEmpresaDto Vasilhame
        {
            get { return GetProperty(() => Vasilhame); }
            set { SetProperty(() => Vasilhame, value); }
        }

        public decimal QuantidadeAAlterar
        {
            get { return GetProperty(() => QuantidadeAAlterar); }
            set { SetProperty(() => QuantidadeAAlterar, value); }
        }

        private void AjustarQuantidadeVasilhame()
        {
            try
            {
                // The service receives the new absolute total, not the difference: with 10 in
                // stock and QuantidadeAAlterar at 5, the value 15 is sent.
                var quantidadeAAjustar = Vasilhame.ProdutoEmpresa.Estoque.Quantidade + QuantidadeAAlterar;

                if (DialogoFactory.MostrarDialogoSimNao(
                    $"{Vasilhame.ToText}\nQuantidade atual: {Vasilhame.ProdutoEmpresa.Estoque.Quantidade:F2}.\n Quantidade atualizada: {quantidadeAAjustar:F2}.\n Deseja continuar?") !=
                    MessageBoxResult.Yes)
                    return;

                // The service call below is started without being awaited. Its continuation hides
                // the loader when the task ends, whether it succeeded or not, by handing that work
                // to ThreadPrincipal.Executar.
                LoaderProcessoService.MostrarLoader("Processando...");

                DadosSistema.GetService()
                    .Canal<IProdutoServicoModuleService, Task>(
                        service => service.AjustarEstoque(Vasilhame.Id, quantidadeAAjustar))
                    .ContinueWith(
                        task =>
                            ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader));
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
            finally
            {
                // Runs on every exit path, including a declined confirmation and a rethrown
                // exception, so the typed quantity is cleared after each attempt.
                QuantidadeAAlterar = 0;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Copies the constructor's DTO into the bindable property only when the view is
            // projected.
            Vasilhame = _produtoServicoEmpresaDto;

            QuantidadeAAlterar = decimal.Zero;
        }

        public ICommand AjustarQuantidadeVasilhameCommand { get; set; }

        public ICommand ImprimirTicketVasilhameCommand { get; set; }

        public override bool Valido
        {
            get { return true; }
        }

        public string Titulo
        {
            get { return "AJUSTE"; }
        }

        public string SubTitulo
        {
            get { return "Entrada de estoque"; }
        }
    }
}
