/*
 * View model for one balance tab. It loads the account list on construction and lets the user pick
 * a period, an account and options. On search it calls the injected balance function and publishes
 * the result in Balancete. The two delegates keep it independent of the service, so the same class
 * serves both the plan of accounts and the cost center tabs. It also supplies the tab and report
 * titles and, through ObterRelatorio, a report built from the current Balancete.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Balancetes.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Balancetes.ViewModels
{
    public class BalanceteViewModel : ViewModelBase<BalanceteBaseDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        private readonly ISessao _sessao;
        private readonly Func<BalanceteBaseDto, BalanceteDto> _obterBalancete;
        private readonly Func<IEnumerable<ContaDto>> _obterContas;

        public BalanceteViewModel(ISessao sessao, Func<BalanceteBaseDto, BalanceteDto> obterBalancete,
            Func<IEnumerable<ContaDto>> obterContas, string tituloFicha)
        {
            this._sessao = sessao;
            this._obterBalancete = obterBalancete;
            this._obterContas = obterContas;
            Titulo = tituloFicha;
            // The account lookup runs synchronously inside the constructor, so creating the tab
            // already performs a service call.
            ObterContas();

            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
        }

        private void Pesquisar()
        {
            // The company comes from the session's selected profile. The account comes from the
            // selected Contas entry, which is the prepended all-accounts item unless the user
            // changes it.
            var parametro = new BalanceteBaseDto
            {
                Consolidado = this.Consolidado,
                DataInicial = this.DataInicial,
                DataFinal = this.DataFinal,
                IdEmpresa = _sessao.Perfis.ItemSelecionado.Empresa.Id,
                ContaReferencia = this.Contas.ItemSelecionado.Id
            };

            var resultado = _obterBalancete(parametro);
            // Items are ordered by a key generated from CodigoUnicoOrdenacao and materialized with
            // ToList, so the zero filter below runs over this sorted list.
            var itensOrdenado = resultado.Itens.OrderBy(item => item.CodigoUnicoOrdenacao.GenerateSortKey()).ToList();
            resultado.Itens = itensOrdenado;

            // When zero rows are hidden, a new DTO copies every field but keeps only items whose
            // Valor is not exactly zero. The totals are left unfiltered.
            if (VisualizarZerados)
                this.Balancete = resultado;
            else
                this.Balancete = new BalanceteDto
                {
                    Itens = resultado.Itens.Where(x => x.Valor != decimal.Zero),
                    Totais = resultado.Totais,
                    Consolidado = resultado.Consolidado,
                    ContaReferencia = resultado.ContaReferencia,
                    DataFinal = resultado.DataFinal,
                    DataInicial = resultado.DataInicial,
                    IdEmpresa = resultado.IdEmpresa
                };

            // The totals area is shown only when the result carries at least one total.
            VisualizarTotais = Balancete.Totais.Any();
        }

        /// <summary>
        /// Equal start and end dates are allowed. A start date after the end date disables search.
        /// </summary>
        private bool PodePesquisar() => DataInicial <= DataFinal;

        private void ObterContas()
        {
            var contas = _obterContas();
            // A synthetic entry goes first, and PosicionarNoPrimeiro selects it, so the account
            // picker starts on it.
            var todasContas = new List<ContaDto> { new ContaDto { Id = string.Empty, Descricao = "Todas as contas" } };
            todasContas.AddRange(contas);

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(todasContas);

            Contas.PosicionarNoPrimeiro();
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public BalanceteDto Balancete
        {
            get { return GetProperty(() => Balancete); }
            set { SetProperty(() => Balancete, value); }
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

        public bool VisualizarTotais
        {
            get { return GetProperty(() => VisualizarTotais); }
            set { SetProperty(() => VisualizarTotais, value); }
        }

        public bool Consolidado
        {
            get { return GetProperty(() => Consolidado); }
            set { SetProperty(() => Consolidado, value); }
        }

        public bool VisualizarZerados
        {
            get { return GetProperty(() => VisualizarZerados); }
            set { SetProperty(() => VisualizarZerados, value); }
        }

        public Visibility PermiteConsolidado
        {
            get
            {
                // Shown only when the selected profile's company has IsMatriz set and
                // Perfis.Numero is above 1. For example, Numero 1 collapses it even when IsMatriz
                // is true.
                if (!_sessao.Perfis.ItemSelecionado.Empresa.IsMatriz || _sessao.Perfis.Numero <= 1)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The default period runs from today to one month later. AddMonths clamps to the last
            // valid day, so the 31st maps to the 30th when the next month has 30 days.
            DataInicial = DateTime.Today;
            DataFinal = DateTime.Today.AddMonths(1);
            VisualizarZerados = true;
        }

        public ICommand PesquisarCommand { get; set; }
        public string Titulo { get; }
        public string SubTitulo => "Gerar balancete por período";
        public string TituloRelatorio => $"Balancete {Titulo}";
        /// <summary>
        /// Dates are formatted day/month/year, and the account description comes from the current
        /// selection.
        /// </summary>
        public string SubTituloRelatorio => $"Conta: {Contas.ItemSelecionado.Descricao}. Data inicial: {DataInicial:dd/MM/yyyy} - Data final: {DataFinal:dd/MM/yyyy}";
        public bool Retrato => true;

        public virtual async Task<XtraReport> ObterRelatorio()
        {
            // Each tab offers the other dimension's breakdown. A title containing "Plano de
            // Contas" asks about cost centers; any other title asks about the plan of accounts.
            var tipoConta = Titulo.Contains("Plano de Contas") ? "centro de custos?" : "plano de contas?";
            // The yes/no dialog is shown before the background task starts, so only the report
            // build leaves the calling thread.
            bool mostrar = DialogoFactory.MostrarDialogoSimNao($"Mostrar detalhamento por {tipoConta}") == MessageBoxResult.Yes;


            // The report is built on a thread pool task from the user's answer and the Balancete
            // current at that moment.
            var report = await Task.Factory.StartNew(() =>
                Relatorio.Criar().ComDto(this.Balancete).ComMostrarDetalhamento(mostrar).Build());


            return report;
        }
    }
}
