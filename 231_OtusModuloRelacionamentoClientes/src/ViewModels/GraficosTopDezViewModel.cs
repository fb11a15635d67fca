/*
 * Shows three top-ten rankings (customers by total, products by quantity or value, and sellers by
 * total), each with its own date range, search command and print command. A search command's
 * can-execute check needs a valid range and no form loading. Running it shows a loader, then calls
 * the matching injected delegate with the range on a new thread. The public Setar methods take
 * result collections, keep the ten largest entries and publish them as DescricaoValor lists.
 * ProjectedAsViewModel must run first, since it seeds the date ranges and the product ordering
 * choices that SetarMovimentacoesPorProduto reads.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.ClientProxies;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enums.Mapeamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Identificacao.DadosEmpresas;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.RelacionamentoClientes.Model.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;

#endregion

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class GraficosTopDezViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
    {
        #region Variaveis Globais

        /// <summary>
        /// Each delegate gets the selected start and end dates, is invoked off the calling thread,
        /// and returns nothing; its exceptions are caught by the Pesquisar method that calls it.
        /// </summary>
        private readonly Action<DateTime, DateTime> _obterVendasClientes;
        private readonly Action<DateTime, DateTime> _obterVendasProdutos;
        private readonly Action<DateTime, DateTime> _obterVendedores;

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves the delegates, commands and lists unset; only the three-argument constructor
        /// wires them.
        /// </summary>
        public GraficosTopDezViewModel()
        {
        }

        public GraficosTopDezViewModel(Action<DateTime, DateTime> obterVendasClientes, Action<DateTime, DateTime> obterVendasProdutos, Action<DateTime, DateTime> obterVendedores)
            : base(Enumerable.Empty<PessoaDto>())
        {
            _obterVendasClientes = obterVendasClientes;
            _obterVendasProdutos = obterVendasProdutos;
            _obterVendedores = obterVendedores;

            // The customer and product lists start empty so bindings have an instance before any
            // search; VendedoresMaisVendem is not created here and stays unset until
            // SetarVendedoresMaisVendem runs.
            ClientesMaisCompram = new Lista<DescricaoValor>();
            ProdutosMaisVendidos = new Lista<DescricaoValor>();

            // Each search command pairs its action with a PodePesquisar check, so the command is
            // disabled while the range is inverted or the form is loading.
            PesquisarVendasClientesCommand = new DelegateCommand(PesquisarVendasClientes, PodePesquisarClientes);
            PesquisarVendasProdutosCommand = new DelegateCommand(PesquisarVendasProdutos, PodePesquisarProdutos);
            PesquisarVendedoresMaisVendemCommand = new DelegateCommand(PesquisarVendedores, PodePesquisarVendedores);

            // Print commands take the command parameter as an object and pass it on unchanged to
            // the print service.
            ImprimirVendasClientesCommand = new DelegateCommand<object>(ImprimirVendasClientes);
            ImprimirVendasProdutosCommand = new DelegateCommand<object>(ImprimirVendasProdutos);
            ImprimirVendedoresMaisVendemCommand = new DelegateCommand<object>(ImprimirVendedoresMaisVendem);
        }

        #endregion

        #region Metodos Publicos

        #region PodePesquisarVendasClientes

        public bool PodePesquisarClientes()
        {
            // The end date is widened with HelperDate.ToFinalDia before comparing, so a start that
            // carries a time of day still passes on the same calendar day. With the defaults, a
            // start of now minus seven days against a midnight end date of today is allowed. The
            // check also fails while RelacionamentoClienteFormulario.Carregando is true.
            return DataInicialVendasClientes <= HelperDate.ToFinalDia(DataFinalVendasClientes) && !RelacionamentoClienteFormulario.Carregando;
        }

        #endregion

        #region PodePesquisarVendasProdutos

        public bool PodePesquisarProdutos()
        {
            // Same rule as PodePesquisarClientes, applied to the product date range.
            return DataInicialVendasProdutos <= HelperDate.ToFinalDia(DataFinalVendasProdutos) && !RelacionamentoClienteFormulario.Carregando;
        }

        #endregion

        #region PodePesquisarVendedores

        public bool PodePesquisarVendedores()
        {
            // Same rule as PodePesquisarClientes, applied to the seller date range.
            return DataInicialVendedores <= HelperDate.ToFinalDia(DataFinalVendedores) && !RelacionamentoClienteFormulario.Carregando;
        }

        #endregion



        #region DataInicialVendasClientes

        public DateTime DataInicialVendasClientes
        {
            get { return GetProperty(() => DataInicialVendasClientes); }
            set { SetProperty(() => DataInicialVendasClientes, value); }
        }

        #endregion

        #region DataFinalVendasClientes

        public DateTime DataFinalVendasClientes
        {
            get { return GetProperty(() => DataFinalVendasClientes); }
            set { SetProperty(() => DataFinalVendasClientes, value); }
        }

        #endregion

        #region DataInicialVendasProdutos

        public DateTime DataInicialVendasProdutos
        {
            get { return GetProperty(() => DataInicialVendasProdutos); }
            set { SetProperty(() => DataInicialVendasProdutos, value); }
        }

        #endregion

        #region DataFinalVendasProdutos

        public DateTime DataFinalVendasProdutos
        {
            get { return GetProperty(() => DataFinalVendasProdutos); }
            set { SetProperty(() => DataFinalVendasProdutos, value); }
        }

        #endregion

        #region DataInicialVendedores

        public DateTime DataInicialVendedores
        {
            get { return GetProperty(() => DataInicialVendedores); }
            set { SetProperty(() => DataInicialVendedores, value); }
        }

        #endregion

        #region DataFinalVendedores

        public DateTime DataFinalVendedores
        {
            get { return GetProperty(() => DataFinalVendedores); }
            set { SetProperty(() => DataFinalVendedores, value); }
        }

        #endregion

        #region ClientesMaisCompram

        public Lista<DescricaoValor> ClientesMaisCompram
        {
            get { return GetProperty(() => ClientesMaisCompram); }
            set { SetProperty(() => ClientesMaisCompram, value); }
        }

        #endregion

        #region ProdutosMaisVendidos

        public Lista<DescricaoValor> ProdutosMaisVendidos
        {
            get { return GetProperty(() => ProdutosMaisVendidos); }
            set { SetProperty(() => ProdutosMaisVendidos, value); }
        }

        #endregion

        #region VendedoresMaisVendem

        public Lista<DescricaoValor> VendedoresMaisVendem
        {
            get { return GetProperty(() => VendedoresMaisVendem); }
            set { SetProperty(() => VendedoresMaisVendem, value); }
        }

        #endregion

        #region Ordenacao

        /// <summary>
        /// Ordering choices for the product chart: code 1 ranks by quantity and code 2 by sale
        /// total. SetarMovimentacoesPorProduto reads the selected item.
        /// </summary>
        public Lista<CodigoDescricaoDto> Ordenacao
        {
            get { return GetProperty(() => Ordenacao); }
            set { SetProperty(() => Ordenacao, value); }
        }

        #endregion

        #region PesquisarVendasClientes
        private void PesquisarVendasClientes()
        {
            // The loader is shown before the thread starts, and the finally block hides it whether
            // the delegate succeeds or throws.
            LoaderProcessoService.MostrarLoader("Processando...");

            // A new thread per click keeps the caller free during the query. The date properties
            // are read inside the thread when the delegate is called, not when the command fires.
            new System.Threading.Thread(() =>
            {
                try
                {
                    _obterVendasClientes(DataInicialVendasClientes, DataFinalVendasClientes);
                }
                catch (Exception e)
                {
                    // The exception display and the loader hiding go through
                    // ThreadPrincipal.Executar instead of running directly on the worker thread.
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }

            }).Start();
        }

        #endregion

        #region PesquisarVendasProdutos
        private void PesquisarVendasProdutos()
        {
            // Same flow as PesquisarVendasClientes, using the product delegate and the product
            // date range.
            LoaderProcessoService.MostrarLoader("Processando...");

            new System.Threading.Thread(() =>
            {
                try
                {
                    _obterVendasProdutos(DataInicialVendasProdutos, DataFinalVendasProdutos);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }

            }).Start();
        }
        #endregion

        #region PesquisarVendedores
        private void PesquisarVendedores()
        {
            // Same flow as PesquisarVendasClientes, using the seller delegate and the seller date
            // range.
            LoaderProcessoService.MostrarLoader("Processando...");

            new System.Threading.Thread(() =>
            {
                try
                {
                    _obterVendedores(DataInicialVendedores, DataFinalVendedores);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }

            }).Start();
        }
        #endregion

        #region SetarVendasClientes
        public void SetarMovimentacoesPorPessoa(IEnumerable<MovimentacaoPorPessoaDto> result)
        {
            // The whole rebuild runs inside ThreadPrincipal.Executar, so it may be called from a
            // worker thread.
            ThreadPrincipal.Executar(() =>
                {
                    // Keeps the ten highest totals. For example, 15 customers yield the top 10; 4
                    // yield all 4. OrderByDescending is stable, so equal totals keep their input
                    // order.
                    var lista = result.OrderByDescending(x => x.Total).Take(10);

                    // A new list is assigned through the setter instead of clearing the old one,
                    // which replaces the bound instance.
                    ClientesMaisCompram = new Lista<DescricaoValor>();

                    // Each name goes through HelperString.CopiarTexto with 40 and is upper-cased
                    // to form the chart label.
                    ClientesMaisCompram.Adicionar(lista.Select(x => new DescricaoValor(HelperString.CopiarTexto(x.Nome, 40).ToUpper(), x.Total)));
                    // An empty result hides the print option; any entry shows it.
                    ImprimirVendasClientesVisivel = ClientesMaisCompram.Itens.Any();
                });
        }
        #endregion

        #region SetarVendasProdutos
        public void SetarMovimentacoesPorProduto(IEnumerable<VendasPorProdutoDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // A null Ordenacao, or a selected item with code 1, ranks by quantity. Any other
                // selected code ranks by sale total. A non-null Ordenacao with no selection gives
                // a null code, which is not 1, so it ranks by value.
                if (HelperObject.IsNull(Ordenacao) ||
                    Ordenacao?.ItemSelecionado?.Codigo == 1)
                {
                    // Top ten by Quantidade, and Quantidade is also the charted value.
                    var lista = result.OrderByDescending(x => x.Quantidade).Take(10);

                    ProdutosMaisVendidos = new Lista<DescricaoValor>();

                    ProdutosMaisVendidos.Adicionar(lista.Select(x => new DescricaoValor(HelperString.CopiarTexto(x.Descricao, 40).ToUpper(), x.Quantidade)));
                }
                else
                {
                    // Top ten by TotalVenda, and TotalVenda is also the charted value.
                    var lista = result.OrderByDescending(x => x.TotalVenda).Take(10);

                    ProdutosMaisVendidos = new Lista<DescricaoValor>();

                    ProdutosMaisVendidos.Adicionar(lista.Select(x => new DescricaoValor(HelperString.CopiarTexto(x.Descricao, 40).ToUpper(), x.TotalVenda)));
                }

                // Set after either branch, so the print option follows the list that was just
                // built.
                ImprimirVendasProdutosVisivel = ProdutosMaisVendidos.Itens.Any();
            });
        }
        #endregion

        #region SetarVendedoresMaisVendem
        public void SetarVendedoresMaisVendem(IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Top ten sellers by Total, labelled with VendedorNome after CopiarTexto with 40
                // and upper-casing.
                var lista = result.OrderByDescending(x => x.Total).Take(10);

                VendedoresMaisVendem = new Lista<DescricaoValor>();

                VendedoresMaisVendem.Adicionar(lista.Select(x => new DescricaoValor(HelperString.CopiarTexto(x.VendedorNome, 40).ToUpper(), x.Total)));

                // The print option is visible only when at least one seller was ranked.
                ImprimirVendedoresMaisVendemVisivel = VendedoresMaisVendem.Itens.Any();
            });
        }
        #endregion
        #endregion

        #region Métodos Impresssão CLientes Mais Compram
        /// <summary>
        /// The tag and title go to ImprimirGrafico together with the command parameter.
        /// </summary>
        public string TagVendasClientes => "TagVendasClientes";
        public string TituloVendasClientes => "10 Clientes que mais compram";

        private void ImprimirVendasClientes(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagVendasClientes, TituloVendasClientes);
        }

        #region ImprimirVendasClientesVisivel
        public bool ImprimirVendasClientesVisivel
        {
            get { return GetProperty(() => ImprimirVendasClientesVisivel); }
            set { SetProperty(() => ImprimirVendasClientesVisivel, value); }
        }
        #endregion

        #endregion

        #region Métodos Impresssão Produtos Mais Vendidos
        /// <summary>
        /// Tag and title used when printing the product chart.
        /// </summary>
        public string TagVendasProdutos => "TagVendasProdutos";
        public string TituloVendasProdutos => "10 Produtos mais vendidos";

        private void ImprimirVendasProdutos(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagVendasProdutos, TituloVendasProdutos);
        }

        #region ImprimirVendasProdutosVisivel
        public bool ImprimirVendasProdutosVisivel
        {
            get { return GetProperty(() => ImprimirVendasProdutosVisivel); }
            set { SetProperty(() => ImprimirVendasProdutosVisivel, value); }
        }
        #endregion

        #endregion

        #region Métodos Impresssão Vendedores Mais Vendem
        /// <summary>
        /// Tag and title used when printing the seller chart.
        /// </summary>
        public string TagVendedoresMaisVendem => "TagVendedoresMaisVendem";
        public string TituloVendedoresMaisVendem => "10 Vendedores que mais vendem";

        private void ImprimirVendedoresMaisVendem(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagVendedoresMaisVendem, TituloVendedoresMaisVendem);
        }

        #region ImprimirVendedoresMaisVendemVisivel
        public bool ImprimirVendedoresMaisVendemVisivel
        {
            get { return GetProperty(() => ImprimirVendedoresMaisVendemVisivel); }
            set { SetProperty(() => ImprimirVendedoresMaisVendemVisivel, value); }
        }
        #endregion

        #endregion

        #region Nova Interface - Carrega o ViewModel por Event ao clicar na Grid
        public override void ProjectedAsViewModel()
        {
            // AddDays(-7) keeps the current time of day while the end is midnight today. At 15:30
            // on day D, the range is D-7 15:30 to D 00:00, which the ToFinalDia check still
            // accepts.
            DataInicialVendasClientes = DateTime.Now.AddDays(-7);
            DataFinalVendasClientes = DateTime.Now.Date;

            DataInicialVendasProdutos = DateTime.Now.AddDays(-7);
            DataFinalVendasProdutos = DateTime.Now.Date;

            DataInicialVendedores = DateTime.Now.AddDays(-7);
            DataFinalVendedores = DateTime.Now.Date;

            // Codes 1 and 2 must match the code test in SetarMovimentacoesPorProduto; any code
            // other than 1 ranks by value.
            var ordenacao = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto
                {
                    Codigo = 1,
                    Descricao = "Quantidade"
                },

                new CodigoDescricaoDto
                {
                    Codigo = 2,
                    Descricao = "Valor"
                }
            };

            // A fresh Lista is assigned and filled before PosicionarNoPrimeiro is called on it.
            Ordenacao = new Lista<CodigoDescricaoDto>();

            Ordenacao.Adicionar(ordenacao);
            Ordenacao.PosicionarNoPrimeiro();
        }

        #endregion

        #region Commands
        /// <summary>
        /// Defines the Command that starts the search
        /// </summary>
        public ICommand PesquisarVendasClientesCommand { get; set; }
        /// <summary>
        /// Defines the Command that starts the search
        /// </summary>
        public ICommand PesquisarVendasProdutosCommand { get; set; }
        /// <summary>
        /// Defines the Command that starts the search
        /// </summary>
        public ICommand PesquisarVendedoresMaisVendemCommand { get; set; }
        /// <summary>
        /// Print the chart
        /// </summary>
        public ICommand ImprimirVendasClientesCommand { get; set; }
        /// <summary>
        /// Print the chart
        /// </summary>
        public ICommand ImprimirVendasProdutosCommand { get; set; }
        /// <summary>
        /// Print the chart
        /// </summary>
        public ICommand ImprimirVendedoresMaisVendemCommand { get; set; }
        #endregion
    }
}
