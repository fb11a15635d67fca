/*
 * Backs a report grid of clients who paid a debt, and holds the date range, the people list and
 * the print settings that IViewModelImprimirGrid requires. The search command runs the callback
 * given to the constructor with DataInicial and DataFinal on a new thread, with a loader shown
 * while it runs. SetarPessoas replaces the contents of Itens on the main thread, so it can be
 * called from that search thread.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    using System;
    using System.Threading;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Collections.Generic;

    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Constantes;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;

    using DevExpress.Mvvm;

    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    public class ClientesPagaramDividaViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>, IViewModelImprimirGrid
    {
        /// <summary>
        /// Search callback from the constructor, called with the start and end dates of the range.
        /// </summary>
        private readonly Action<DateTime, DateTime> _pesquisar;

        public static int DiasPadrao = 90;
        public string Titulo { get { return "Clientes que pagaram dívida"; } }
        public string SubTitulo { get { return string.Empty; } }
        public string TagProperty { get { return "ClientesPagaramDividaGridControl"; } }
        public string TituloRelatorio { get { return "Clientes que pagaram dívida"; } }
        /// <summary>
        /// Both bounds use dd/MM/yyyy, where "/" becomes the current culture's date separator.
        /// </summary>
        public string SubTituloRelatorio { get { return "De: " + DataInicial.ToString("dd/MM/yyyy") + " até " + DataFinal.ToString("dd/MM/yyyy"); } }
        public bool Retrato { get { return false; } }

        public ClientesPagaramDividaViewModel() { }
        public ClientesPagaramDividaViewModel(Action<DateTime, DateTime> pesquisar)
            : base(Enumerable.Empty<PessoaDto>())
        {
            _pesquisar = pesquisar;
            Itens = new Lista<PessoaRelatorioDto>();
            // CanExecute is true only while RelacionamentoClienteFormulario.Carregando is false.
            PesquisarClientesPagaramDividaCommand = new DelegateCommand(PesquisarClientesPagaramDivida, () => !RelacionamentoClienteFormulario.Carregando);
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }
        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public Lista<PessoaRelatorioDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        private void PesquisarClientesPagaramDivida()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // The callback runs off the UI thread, and exceptions and the hiding of the loader are
            // sent back through ThreadPrincipal.Executar.
            var thread = new Thread(() =>
            {
                try
                {
                    _pesquisar(DataInicial, DataFinal);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    // Runs after both success and failure, so the loader is hidden either way.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });
            thread.Start();
        }

        public override void ProjectedAsViewModel()
        {
            // The default range runs from one month ago to today; AddMonths clamps a missing day,
            // so the 31st becomes the 30th.
            DataInicial = DateTime.Today.AddMonths(-1);
            DataFinal = DateTime.Today;
        }

        public void SetarPessoas(IEnumerable<PessoaRelatorioDto> pessoas)
        {
            // Clearing and adding happen in one main-thread call, so the bound list is not changed
            // from the search thread.
            ThreadPrincipal.Executar(() =>
            {
                Itens.Limpar();
                Itens.Adicionar(pessoas);
            });
        }

        public System.Windows.Input.ICommand PesquisarClientesPagaramDividaCommand { get; set; }
    }
}
