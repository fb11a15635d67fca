/*
 * Boleto list with account selection, remittance and return files, and anticipation, built on the
 * active/inactive base list. The constructor queues a load of boleto accounts through the process
 * service. ObterContas fills Contas on the UI dispatcher, and every change of the selected account
 * is published as an AlterouContaSelecionadaEvent. The remittance and return-file commands hand
 * the selected account, the services and callbacks (clear the search, persist processed boletos,
 * navigate to a summary) to builder objects. Before Ativar, Desativar or persisting processed
 * boletos, any EspeciePagamento for which IsExactlyObject is false is replaced with an
 * EspeciePagamentoDtoNull.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.GerenciadorBoletos.Views;
using Prism.Regions;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GerenciadorBoletoListaViewModel : ListaEntityAtivarDesativar<BoletoDto, GerenciadorBoletoViewModel, IBoletoModuleService, MelriRa.Infrastructure.Crosscutting.Module.GestaoBoleto>
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IExecutarProcessoService _executarProcessoService;

        public GerenciadorBoletoListaViewModel(IWService service, IEventPublisher eventPublisher,  IExecutarProcessoService executarProcessoService,  ISessao sessao, IEntityAtivosBoleto<BoletoDto, IBoletoModuleService> ativos, IEntityInativoBoleto<BoletoDto, IBoletoModuleService> inativos) 
            : base(sessao, service, ativos, inativos)
        {
            _eventPublisher = eventPublisher;
            _executarProcessoService = executarProcessoService;

            // Contas must exist before ExecutarProcessoObterContas queues ObterContas, which fills
            // this list. The PropertyChanged handler attached below is detached in Dispose.
            Contas = new Lista<ContaDto>();

            ExecutarProcessoObterContas();

            Contas.PropertyChanged += ContasOnPropertyChanged;

            GerarArquivoRemessaCommand = new DelegateCommand(GerarArquivoRemessa, PodeGerarArquivoRemessa);
            ProcessarArquivoRetornoCommand = new DelegateCommand(ProcessarArquivoRetorno, PodeProcessarArquivoRetorno);

            SelecionarItemCommand = new DelegateCommand<GerenciadorBoletoViewModel>(SelecionarItem);
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);

            // Records per page is set to Int16.MaxValue (32767), so one page can hold up to that
            // many boletos.
            Pesquisa.Contexto.To<OpcaoPaginacao>()
               .SetarRegistrosPorPagina(Int16.MaxValue);

            AnteciparCommand = new DelegateCommand(Antecipar, PodeAntecipar);
            RemoverAntecipacaoCommand = new DelegateCommand(RemoverAntecipacao, PodeRemoverAntecipacao);

        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// Enabled only when at least one boleto is checked and every checked boleto's ContaBoleto
        /// Id equals the selected account's Id. For example, checked boletos from accounts A and B
        /// keep it disabled even while A is selected.
        /// </summary>
        private bool PodeGerarArquivoRemessa()
        {

            return ItensSelecionados.IsNotNull()
                   && ItensSelecionados.Any() 
                   && ItensSelecionados.All(x => x.Dto.ParcelaRecebimento.ContaBoleto.Id.Equals(Contas.ItemSelecionado.Id));
        }

        /// <summary>
        /// LimparPesquisa and AtualizarBoletosProcessados are passed as callbacks for the builder
        /// to call. Any exception from the chain is shown as a dialog instead of propagating.
        /// </summary>
        private void GerarArquivoRemessa()
        {
            try
            {
                GeracaoArquivoRemessa.Init()
                    .ComConta(Contas.ItemSelecionado)
                    .ComExecutarProcessoService(_executarProcessoService)
                    .ComService(Service)
                    .ComActioLimparPesquisa(LimparPesquisa)
                    .ComActionAtualizarBoletosProcessados(AtualizarBoletosProcessados)
                    .GerarArquivoRemessa(ItensSelecionados);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        /// <summary>
        /// Return-file processing needs only a selected account, not any checked boleto.
        /// </summary>
        private bool PodeProcessarArquivoRetorno()
        {
            return Contas.IsNotNull()
                   && Contas.PossuiItemSelecionado;
        }

        private void ProcessarArquivoRetorno()
        {
            try
            {
                LeituraArquivoRetorno.Init()
                    .ComExecutarProcessoService(_executarProcessoService)
                    .ComService(Service)
                    .ComActioNavegarResumo(NavegarResumo)
                    .ComConta(Contas.ItemSelecionado)
                    .ComActionAtualizarBoletosProcessados(AtualizarBoletosProcessados)
                    .LerArquivoRetorno();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        /// <summary>
        /// Only ItemSelecionado changes are forwarded, carrying the newly selected account. Other
        /// property changes on Contas are ignored.
        /// </summary>
        private void ContasOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Contas.ItemSelecionado)))
            {
                return;
            }

            _eventPublisher.Publish(new AlterouContaSelecionadaEvent(Contas.ItemSelecionado));
        }

        /// <summary>
        /// Limpar os itens de <see cref="GerenciadorBoletoViewModel"/> e as configurações de pesquisa. Ao final, faz uma nova busca das contas.
        /// </summary>
        private void LimparPesquisa()
        {
            Itens.Limpar();

            Pesquisa.Limpar();

            ExecutarProcessoObterContas();
        }

        /// <summary>
        /// The await can resume off the UI thread, so the list is cleared, refilled and moved to
        /// its first account inside Dispatcher.Invoke.
        /// </summary>
        private async void ObterContas()
        {
            var resultado = await Service.Canal<IContaModuleService, Task<IEnumerable<ContaDto>>>(async service => await service.ObterContasBoleto());

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Contas.Limpar();
                Contas.Adicionar(resultado);
                Contas.PosicionarNoPrimeiro();
            });
        }

        /// <summary>
        /// Space-bar path: calls Selecionar on the highlighted row. Nothing happens when no row is
        /// highlighted.
        /// </summary>
        private void SelecionarItem()
        {
            var item = Itens.Selecionado;

            if (item.IsNull())
                return;

            item.Selecionar();
        }

        /// <summary>
        /// Click path: only moves the highlight to the given row, without calling Selecionar.
        /// </summary>
        private void SelecionarItem(GerenciadorBoletoViewModel item)
        {
            if (item.IsNull())
                return;

            Itens.Selecionado = item;
        }

        /// <summary>
        /// Every dto is sent, changed or not. Only those whose payment species fails
        /// IsExactlyObject get the EspeciePagamentoDtoNull first, the same substitution Ativar and
        /// Desativar make.
        /// </summary>
        private void AtualizarBoletosProcessados(IEnumerable<BoletoDto> dtos)
        {
            foreach (var boletoDto in dtos.Where(x => !x.ParcelaRecebimento.EspeciePagamento.IsExactlyObject()))
            {
                boletoDto.ParcelaRecebimento.EspeciePagamento = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDtoNull();
            }

            Service.Canal<IBoletoModuleService>(service =>
            {
                service.AtualizarBoletosProcessados(dtos);
            });
        }

        /// <summary>
        /// A new Guid string goes with the summary items, so each navigation has a distinct ID. The
        /// navigation result callback does nothing.
        /// </summary>
        private void NavegarResumo(IEnumerable<ItemResumoViewModel> itens)
        {
            var parametros = new NavigationParameters {{"ID", Guid.NewGuid().ToString()}, {"dto", itens}};

            Navegar(typeof(ResumoView).Name, result => { }, parametros);
        }

        /// <summary>
        /// The payment-species substitution applies only when obj is a BoletoDto. Any other value,
        /// or null, goes to base.Desativar unchanged.
        /// </summary>
        public override void Desativar(object obj)
        {
            var dto = obj as BoletoDto;

            if (dto.IsNotNull())
            {
                if (!dto.ParcelaRecebimento.EspeciePagamento.IsExactlyObject())
                {
                    dto.ParcelaRecebimento.EspeciePagamento = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDtoNull();
                }
            }

            base.Desativar(obj);
        }

        /// <summary>
        /// The service returns the updated boleto, which replaces the list entry through
        /// Itens.Atualizar. Failures are shown as a dialog.
        /// </summary>
        public void Antecipar()
        {
            try
            {
                var dto = Service.Canal<IBoletoModuleService, BoletoDto>(service => service.Antecipar(Itens.Selecionado.Dto));

                Itens.Atualizar(dto);
            }
            catch (Exception ex)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        /// <summary>
        /// Antecipar and RemoverAntecipacao are gated on opposite values of Antecipado, so at most
        /// one is enabled for a valid selected row.
        /// </summary>
        private bool PodeAntecipar()
        {
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && !Itens.Selecionado.Dto.Antecipado;
        }

        public void RemoverAntecipacao()
        {
            try
            {
                var dto = Service.Canal<IBoletoModuleService, BoletoDto>(service => service.RemoverAntecipacao(Itens.Selecionado.Dto));

                Itens.Atualizar(dto);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        private bool PodeRemoverAntecipacao()
        {
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && Itens.Selecionado.Dto.Antecipado;
        }

        public override void Ativar(object obj)
        {
            var dto = obj as BoletoDto;

            if (dto.IsNotNull())
            {
                if (!dto.ParcelaRecebimento.EspeciePagamento.IsExactlyObject())
                {
                    dto.ParcelaRecebimento.EspeciePagamento = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDtoNull();
                }
            }

            base.Ativar(obj);
        }

        /// <summary>
        /// Queues ObterContas with an empty completion callback. Both the constructor and
        /// LimparPesquisa reload accounts this way.
        /// </summary>
        private void ExecutarProcessoObterContas()
        {
            _executarProcessoService.AdicionarProcesso(
                ObterContas,
                o => { });
        }

        private bool PodeSelecionarItem()
        {
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido;
        }

        /// <summary>
        /// These are the checked boletos (Selecionado true), which are distinct from the
        /// highlighted Itens.Selecionado. The result is null when Itens is null and is re-evaluated
        /// on each enumeration.
        /// </summary>
        public IEnumerable<GerenciadorBoletoViewModel> ItensSelecionados
        {
            get
            {
                var itens = Itens;

                return itens?.Data.Where(x => x.Selecionado);
            }
        }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand SelecionarItemCommand { get; set; }

        public ICommand GerarArquivoRemessaCommand { get; set; }

        public ICommand ProcessarArquivoRetornoCommand { get; set; }

        public ICommand<object> AnteciparCommand { get; set; }

        public ICommand<object> RemoverAntecipacaoCommand { get; set; }

        /// <summary>
        /// Detaches the Contas handler attached in the constructor before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            Contas.PropertyChanged -= ContasOnPropertyChanged;
            base.Dispose();
        }
    }
}
