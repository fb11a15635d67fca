namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    using DevExpress.Mvvm;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;

    /// <summary>
    /// ViewModel para OutrasInformacoes.
    /// </summary>
    /// <typeparam name="TDto">Tipo do dto da grid;</typeparam>
    public abstract class OutrasInformacoesViewModelBase<TDto> : ViewModelBase<PessoaDto>
    {

        /// <summary>
        /// Service.
        /// </summary>
        protected readonly IWService Service;

        /// <summary>
        /// Pesquisa os itens no período.
        /// </summary>
        protected abstract Task<IEnumerable<TDto>> ExecutarPesquisa();

        /// <summary>
        /// Initializes a new instance of the <see cref="OutrasInformacoesViewModelBase{TDto}"/> class.
        /// </summary>
        /// <param name="dto">O dto.</param>
        /// <param name="service">O service.</param>
        protected OutrasInformacoesViewModelBase(PessoaDto dto, IWService service)
            : base(dto)
        {
            Service = service;
            // PodePesquisar decides whether the command can run, so the search stays disabled
            // while the start date is after the end date.
            PesquisarCommand = new AsyncCommand(Pesquisar, PodePesquisar);
        }

        private bool PodePesquisar()
        {
            // Equal dates are allowed, so a single-day search is valid.
            return DataInicial <= DataFinal;
        }

        private async Task Pesquisar()
        {
            // Shown before the call; it is hidden when the task ends, whether it succeeded or
            // failed.
            LoaderProcessoService.MostrarLoader("Processando...");
            await ExecutarPesquisa()
                .ContinueWith(task =>
                {
                    // Runs on the continuation thread, before the hop to the main thread, so it
                    // also runs when the task faulted.
                    LoaderProcessoService.EsconderLoader();

                    // Itens is bound to the grid and the error display is UI, so both run on the
                    // main thread.
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            // On failure Itens keeps its last value, so the grid still shows the
                            // previous search.
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        Itens = task.Result;
                    });
                });
        }

        /// <summary>
        /// Gets ou sets o inicio da pesquisa.
        /// </summary>
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        /// <summary>
        /// Gets ou sets a data final,
        /// </summary>
        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        /// <summary>
        /// Gets ou sets a grid da pesquisa.
        /// </summary>
        public IEnumerable<TDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Gets ou sets a pesquisa correspondente ao período informado.
        /// </summary>
        public ICommand PesquisarCommand { get; set; }

        /// <summary>
        /// Realiza o ToValueObject, da parte que pertence a ViewModelBase.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Default range is the whole previous calendar month, e.g. now 15 March 2024 gives 1
            // to 29 February 2024.
            var date = DateTime.Now.AddMonths(-1);
            var month = date.Month;
            var year = date.Year;
            // Uses the month of the date one month back, so January rolls over to December of the
            // year before.
            DataInicial = new DateTime(year, month, 1);
            // The end date has no time part, so whether that day is fully included depends on how
            // the server compares dates.
            DataFinal = new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }

        /// <summary>
        /// Gets the sub titulo do relatorio;
        /// </summary>
        public string SubTituloRelatorio
        {
            get
            {
                // Printed under the report title, with both dates as dd/MM/yyyy.
                return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal);
            }
        }
    }
}
