/*
 * View model for the average sales ticket screen. The constructor builds the list of outgoing
 * movement origins, and ProjectedAsViewModel sets a default seven-day range and preselects origin
 * 99. PesquisarTicketMedioCommand is enabled only while the date range is in order and the form is
 * not loading. It runs the injected delegate on a worker thread, and the results come back through
 * SetarTicketMedio, which assigns ListaTicketMedio on the main thread.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class TicketMedioViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
    {
        /// <summary>
        /// Receives the start date, the end date and the whole selected origin object, not only its
        /// code.
        /// </summary>
        private readonly Action<DateTime, DateTime, CodigoDescricaoDto> _obterTicketMedio;

        public TicketMedioViewModel() { }

        public TicketMedioViewModel(Action<DateTime, DateTime, CodigoDescricaoDto> obterTicketMedio) : base(Enumerable.Empty<PessoaDto>())
        {
            _obterTicketMedio = obterTicketMedio;

            OrigensMovimentacao = new Lista<CodigoDescricaoDto>();

            // Keeps only origins that are outgoing or outgoing fiscal-document kinds, after
            // filtering by system type and MEI flag.
            var origens = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Dados, DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI)
                .Where(x => x is IOrigemSaida || x is IOrigemDocumentoFiscalSaida).Select(origem => new CodigoDescricaoDto { Codigo = origem.Codigo, Descricao = origem.Descricao }).ToList();

            OrigensMovimentacao.Adicionar(origens);

            PesquisarTicketMedioCommand = new DelegateCommand(PesquisarTicketMedio, PodePesquisarTicketMedio);
        }

        public bool PodePesquisarTicketMedio()
        {
            // DataFinal goes through ToFinalDia before the comparison; the search is also blocked
            // while the shared form's Carregando flag is set.
            return DataInicial <= DataFinal.ToFinalDia() && !RelacionamentoClienteFormulario.Carregando;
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

        public Lista<CodigoDescricaoDto> OrigensMovimentacao
        {
            get { return GetProperty(() => OrigensMovimentacao); }
            set { SetProperty(() => OrigensMovimentacao, value); }
        }

        private void PesquisarTicketMedio()
        {
            // Shown here and hidden on the main thread in the finally block, whether or not the
            // delegate throws.
            LoaderProcessoService.MostrarLoader("Processando...");

            var thread = new Thread(() =>
            {
                try
                {
                    // The dates and the selection are read from the worker thread when the search
                    // runs.
                    _obterTicketMedio(DataInicial, DataFinal, OrigensMovimentacao.ItemSelecionado);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });

            thread.Start();
        }

        public IEnumerable<TicketMedioRelatorioDto> ListaTicketMedio
        {
            get { return GetProperty(() => ListaTicketMedio); }
            set { SetProperty(() => ListaTicketMedio, value); }
        }

        /// <summary>
        /// Can be called from the worker thread; the new result replaces the whole list instead of
        /// being merged into it.
        /// </summary>
        public void SetarTicketMedio(IEnumerable<TicketMedioRelatorioDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                ListaTicketMedio = result;
            });
        }

        public override void ProjectedAsViewModel()
        {
            // Goes back seven days from now and keeps the current time of day, while DataFinal is
            // cut to midnight today.
            DataInicial = DateTime.Now.AddDays(-7);
            DataFinal = DateTime.Now.Date;

            // Selects origin 99 only if it survived the origin filter in the constructor.
            OrigensMovimentacao.Posicionar(x => x.Codigo.Equals(99));
        }

        public ICommand PesquisarTicketMedioCommand { get; set; }
    }
}
