/*
 * Defines the product-expiry tab header and a view model that lists product lots which are expired
 * or about to expire. The refresh command passes the current day window to a caller-supplied
 * delegate on a background thread. SetarVencimentoProdutos then assigns the results to Produtos on
 * the main thread.
 */
using System;
using System.Threading;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System.Windows.Input;


namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class VencimentoProdutosAbaViewModel : AbaViewModelBase
    {
        public VencimentoProdutosAbaViewModel(IViewModelBase viewModel)
            : base("Vencimento produtos", "Produtos vencidos ou a vencer", viewModel)
        {
        }
    }

    public class VencimentoProdutosViewModel : ViewModelBase<ProdutoLoteValidadeDto>
    {
        private readonly Action<int> _obterProdutosVencimento;

        public VencimentoProdutosViewModel(Action<int> obterProdutosVencimento)
        {
            _obterProdutosVencimento = obterProdutosVencimento;
            // The window defaults to 30 days. The value is read only when the worker thread runs,
            // so if the user changes it to 60 before refreshing, the delegate receives 60.
            DiasAVencer = 30;
            AtualizarListaCommand = new DelegateCommand(Atualizar);
        }

        #region [ Propriedades ]

        public System.Collections.Generic.IEnumerable<ProdutoLoteValidadeDto> Produtos
        {
            get => GetProperty(() => Produtos);
            set => SetProperty(() => Produtos, value);
        }

        public int DiasAVencer
        {
            get => GetProperty(() => DiasAVencer);
            set => SetProperty(() => DiasAVencer, value);
        }

        public ICommand AtualizarListaCommand { get; set; }
        public ICommand CompartilharWhatsAppCommand { get; set; }

        #endregion

        #region [ Metodos ]

        private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Errors and the loader hide are sent back to the main thread through ThreadPrincipal.
            // RecuperarFoco is called after they are scheduled.
            new Thread(() =>
                {
                    try
                    {
                        _obterProdutosVencimento(DiasAVencer);
                    }
                    catch (Exception e)
                    {
                        ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                    }
                    finally
                    {
                        ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                        RecuperarFoco();
                    }
                }
            ).Start();
        }

        #endregion

        public void SetarVencimentoProdutos(System.Collections.Generic.IEnumerable<ProdutoLoteValidadeDto> result)
        {
            ThreadPrincipal.Executar(() =>
                                     {
                                         // Assigns the sequence as given, replacing the previous
                                         // one. Produtos is a plain enumerable with no selection
                                         // tracking, unlike the Lista used by the other tabs.
                                         Produtos = result;
                                     }
            );
        }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
