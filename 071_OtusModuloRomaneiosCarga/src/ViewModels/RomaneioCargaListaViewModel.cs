/*
 * Backs a list screen of RomaneioCargaDto items and adds commands that act on the selected item:
 * printing it on the non-fiscal printer, recording a new status, opening a report screen and
 * building a delivery route. Printing and status changes both send a HistoricoRomaneioCargaDto
 * through the service channel. Each gets back the updated romaneio, refreshes the list item from
 * it and shows a notification. Every action except the report reads Itens.Selecionado. The route
 * builder is one shared field that is cleared at the start of each map request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using Otus.Modulo.RomaneiosCarga.Reports;
using Prism.Regions;
using Otus.Modulo.RomaneiosCarga.Views;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.Models.Sessoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class RomaneioCargaListaViewModel : ListaManutencaoBase<RomaneioCargaDto, RomaneioCargaViewModel, MelriRa.Infrastructure.Crosscutting.Module.RomaneioCarga>
    {
        private readonly IWService _service;
        private readonly INotificacao _notification;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Created here rather than injected, and kept for the life of the view model, so AbrirMapa
        /// must clear it before each use.
        /// </summary>
        private readonly GeradorDeRotasService _geradorDeRotasService;

        public ICommand ImprimirCommand { get; set; }
        public ICommand<object> AdicionarSituacaoCommand { get; set; }
        public ICommand AbrirMapaCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }

        #region ctor

        public RomaneioCargaListaViewModel(IWService service, 
                                           INotificacao notification, 
                                           ISessao sessao, 
                                           IEntityAtivosFiltroRomaneioCarga<RomaneioCargaDto, IRomaneioCargaModuleService> filtro,
                                           IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(sessao, typeof(RomaneioCargaFichaAdicionarView).Name, typeof(RomaneioCargaFichaAtualizarView).Name)
        {
            _service = service;
            _notification = notification;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _geradorDeRotasService = new GeradorDeRotasService();

            // Only Imprimir and Visualizar have a can-execute check; AdicionarSituacao and
            // AbrirMapa do their own checks inside.
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            AdicionarSituacaoCommand = new DelegateCommand<object>(AdicionarSituacao);
            Pesquisa.AdicionarOpcao(filtro as EntityAtivosFiltroRomaneioCarga<RomaneioCargaDto, IRomaneioCargaModuleService>);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            AbrirMapaCommand = new DevExpress.Mvvm.DelegateCommand(AbrirMapa);
        }

        #endregion

        #region ImprimirCommandRegion

        public override bool PodeEditar()
        {
            // Precedence makes this (base && code == 1) ? true : false, so editing needs the base
            // rule and situation code 1. Short-circuiting skips reading the selection when the
            // base rule already fails.
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1 ? true : false;
        }

        private bool PodeImprimir()
        {
            // True only when the list exists and its selection is valid.
            return Itens != null && Itens.SelecionadoValido ? true : false;
        }

        private void Imprimir()
        {
            try
            {
                var relatorioFiscalPosBobina = new Otus.Modulo.RomaneiosCarga.Reports.RomaneioCarga(this.Itens.Selecionado.Dto);

                this._impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorioFiscalPosBobina);

                // Logs the print under the romaneio's current situation, so printing adds history
                // without changing status.
                var historico = new HistoricoRomaneioCargaDto
                {
                    Situacao = Itens.Selecionado.Dto.Situacao,
                    DataHora = DateTime.Now,
                    Observacao = "Impresso gerado com sucesso",
                    RomaneioCargaReferencia = Itens.Selecionado.Dto.Id
                };

                // The dto returned by the service is used from here on, so the receipt list below
                // reflects the server's copy rather than the old selection.
                var dtoAtualizado = this.AdicionarHistorico(historico);

                AtualizarLista(dtoAtualizado);


                // Only NF-e, NFC-e, export NF and CT-e movements have a detachable receipt to
                // print.
                var movimentacoesParaImprimirCanhoto = (dtoAtualizado.MovimentacoesReferenciadas.Where(x => x.Tipo == TipoMovimentacao.Nfe || x.Tipo == TipoMovimentacao.Nfce || x.Tipo == TipoMovimentacao.NfExportacao || x.Tipo == TipoMovimentacao.ConhecimentoTransporteEletronico)).ToListEmptyWhenNull();

                if (movimentacoesParaImprimirCanhoto.Count > 0)
                {
                    // The question uses the plural form when more than one document qualifies, for
                    // example two NF-e, and the singular form for exactly one.
                    if (DialogoFactory.MostrarDialogoSimNao(movimentacoesParaImprimirCanhoto.Count > 1 ? "Deseja imprimir os canhotos destacáveis das notas fiscais referenciadas?" : "Deseja imprimir o canhoto destacável da nota fiscal referenciada?", false) == MessageBoxResult.Yes)
                    {
                        // Stamps each receipt with the logged-in company's name before the report
                        // is built.
                        movimentacoesParaImprimirCanhoto.ForEach(x => { x.NomeEmpresa = DadosSistema.EmpresaLogada.Nome; });

                        var relatorio = new CanhotosNfeReferenciadas(movimentacoesParaImprimirCanhoto);

                        this._impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure stops the remaining steps, but anything already printed or recorded
                // stays done.
                HelperException.ShowLastException(ex);
            }
        }
        #endregion

        #region AdicionarSituacaoCommandRegion

        private void AdicionarSituacao(object obj)
        {
            // Any command parameter that is not a SituacaoMovimentacaoDto becomes null and is
            // ignored.
            var dto = obj as SituacaoMovimentacaoDto;

            if (HelperObject.IsNull(dto))
                return;

            AdicionarSituacao(dto);
        }

        private void AdicionarSituacao(SituacaoMovimentacaoDto situacaoDto)
        {
            try
            {
                string observacao = null;

                // The code is resolved to a situation object, which supplies the dialog title, the
                // fallback text and the cancellation check.
                var situacao = SituacoesMovimentacao.ObterPorCodigo(situacaoDto.Codigo);

                // A note is required only when the target situation is Cancelado.
                var result = DialogoFactory.MostrarDialogoEntradaString(ref observacao,
                    "Observação", situacao.ObterDescricao(),
                    isPassword: false, requerido: HelperObject.Is<Cancelado>(situacao),
                    multiLine: true);

                // A None result means the dialog was dismissed, so nothing is recorded; any other
                // result continues.
                if (result == MessageBoxResult.None)
                    return;

                var historico = new HistoricoRomaneioCargaDto
                {
                    Situacao = situacaoDto,
                    DataHora = DateTime.Now,
                    Observacao = string.IsNullOrEmpty(observacao) ? situacao.Descricao : observacao.ToStringEmptyWhenNull(),
                    RomaneioCargaReferencia = Itens.Selecionado.Dto.Id
                };

                var dtoAtualizado = this.AdicionarHistorico(historico);

                AtualizarLista(dtoAtualizado);
            }
            catch (Exception ex)
            {
                // Errors here are shown as a plain message, unlike Imprimir, which uses the
                // exception helper.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        private void AtualizarLista(RomaneioCargaDto dtoAtualizado)
        {
            // The message combines the romaneio number with the Observacao of the last history
            // entry in the returned dto.
            _notification.MostrarNotificacao(String.Format("Romaneio de carga número {0} - {1}", dtoAtualizado.Numero,
                dtoAtualizado.Historicos.LastOrDefault().Observacao));
            // The item is refreshed, the selection is moved to the row with the same Id, and the
            // item is refreshed again.
            Itens.Atualizar(dtoAtualizado);
            Itens.Posicionar(x => x.Dto.Id.Equals(dtoAtualizado.Id));
            Itens.Atualizar(dtoAtualizado);
            PodeEditar();
        }

        private RomaneioCargaDto AdicionarHistorico(HistoricoRomaneioCargaDto historico)
        {
            // Sends the entry through the IRomaneioCargaModuleService channel and returns the
            // romaneio as the service now holds it.
            return _service.Canal<IRomaneioCargaModuleService, RomaneioCargaDto>(service => service.AdicionarHistorico(historico));
        }

        #endregion

        /// <summary>
        /// Requires the VisualizarRelatorio right on the RomaneioCarga module and the Administrador
        /// or AdministradorIndustria role. It is also disabled whenever PodeSelecionar is true.
        /// </summary>
        private bool PodeVisualizar() => DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.RomaneioCarga, VisualizarRelatorio>() &&
                                         DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                                         !PodeSelecionar();

        #region VisualizarCommandRegion

        private void Visualizar()
        {
            // The window is maximized for the report. VoltarAction restores it when the report
            // screen goes back.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            var parameters = new NavigationParameters
            {
                { "ItemModuloCreator", TelaCreator.RomaneioCargaFicha},
                { "VoltarAction", new Action(() => { HelperObject.To<ResolucaoBase>(Resolucao).Restaurar(); }) }
            };

            // The navigation result is ignored.
            Navegar(nameof(RelatorioFichaView), (navigationResult) => { }, parameters);
        }

        #endregion

        #region AbrirMapaCommandRegions

        private void AbrirMapa()
        {
            // With no selected dto it returns before showing the loader, so no loader stays on
            // screen.
            if (HelperObject.IsNull(Itens.Selecionado.Dto)) return;
            LoaderProcessoService.MostrarLoader();

            // The work is queued to the thread pool and then run through ThreadPrincipal. The
            // finally block hides the loader after the awaited service call and route generation
            // finish or fail.
            Task.Run(() =>
            {
                ThreadPrincipal.Executar( async () =>
                {
                    try
                    {
                        // A blank API key is thrown as an exception, caught below and shown to the
                        // user.
                        if (string.IsNullOrWhiteSpace(DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor)) throw new Exception("'Api_key' não definida nas configurações do sistema");

                        // Clears the addresses left from the previous route.
                        _geradorDeRotasService.LimparEnderecos();
                        Pessoa empresa = DadosSistema.EmpresaLogada;
                        // The company is added first and again last, so the route starts and ends
                        // there. With three movements the route has five stops.
                        _geradorDeRotasService.AdicionarEndereco(empresa.Numero, empresa.Logradouro, empresa.Bairro, empresa.Municipio.Nome, empresa.Municipio.Uf.Sigla, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                        var idsMovimentacoes = base.Itens.Selecionado.Dto.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia);
                        var movimentacoesBase = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoBaseDto>>>(service => service.ObterMovimentacoesPorReferencia(idsMovimentacoes));

                        foreach (var item in movimentacoesBase)
                        {
                            // Uses the delivery address unless it is the EnderecoDtoNull
                            // placeholder, in which case the main address is used.
                            EnderecoDto end = item.Pessoa.EnderecoEntrega is EnderecoDtoNull ? item.Pessoa.EnderecoPrincipal : item.Pessoa.EnderecoEntrega;
                            _geradorDeRotasService.AdicionarEndereco(end, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);
                        }

                        _geradorDeRotasService.AdicionarEndereco(empresa.Numero, empresa.Logradouro, empresa.Bairro, empresa.Municipio.Nome, empresa.Municipio.Uf.Sigla, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                        _geradorDeRotasService.CalcularRota(DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);
                        // The string from GerarRota is handed to the operating shell, which opens
                        // it with its default handler.
                        System.Diagnostics.Process.Start(_geradorDeRotasService.GerarRota());                        
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex);
                    }
                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                });
            });
        }
        
        #endregion
    }
}
