/*
 * A list screen over waybill (romaneio) DTOs that lets the user print the selected romaneio,
 * record status changes as history entries, open a report screen and build a delivery route map.
 * Every action reads the current row from Itens.Selecionado. Printing and status changes follow
 * the same sequence: AdicionarHistorico writes an entry through the service and gets back the
 * updated romaneio, then AtualizarLista puts that DTO back into the list and notifies the user.
 * The map action gathers addresses into a route builder that is kept as a field and reused across
 * calls.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Microsoft.Practices.ObjectBuilder2;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.Views;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    /// <summary>
    /// The base class receives the names of the add and update form views, which it uses to open
    /// the form for new and existing rows.
    /// </summary>
    public class RomaneioConhecimentoTransporteEletronicoListaViewModel : ListaManutencaoBase<RomaneioConhecimentoTransporteEletronicoDto, RomaneioConhecimentoTransporteEletronicoViewModel, RomaneioConhecimentoTransporteEletronico>
    {
        #region [ Fields ]

        /// <summary>
        /// Service channel through which history entries are written and the updated romaneio is
        /// returned.
        /// </summary>
        private readonly IWService _service;
        private readonly INotificacao _notification;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Created once per view model, so its address list survives between map requests and is
        /// cleared at the start of each one.
        /// </summary>
        private readonly GeradorDeRotasService _geradorDeRotasService;
        #endregion [ Fields ]

        #region [ Constructors ]

        public RomaneioConhecimentoTransporteEletronicoListaViewModel(IWService service,
                                                       INotificacao notification,
                                                       ISessao sessao,
                                                       IEntityAtivosFiltroRomaneioConhecimentoTransporteEletronico<RomaneioConhecimentoTransporteEletronicoDto, IRomaneioConhecimentoTransporteEletronicoModuleService> filtro,
                                                       IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(sessao, typeof(RomaneioConhecimentoTransporteEletronicoFichaAdicionarView).Name, typeof(RomaneioConhecimentoTransporteEletronicoFichaAtualizarView).Name)
        {
            _service = service;
            _notification = notification;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _geradorDeRotasService = new GeradorDeRotasService();
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            AdicionarSituacaoCommand = new DelegateCommand<object>(AdicionarSituacao);
            // The filter is added to Pesquisa through an "as" cast, so it arrives as null when it
            // is not an OpcaoBase.
            Pesquisa.AdicionarOpcao(filtro as OpcaoBase);
            // The report command can run only when PodeVisualizar allows it.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            AbrirMapaCommand = new DelegateCommand(() => AbrirMapa());
        }

        #endregion [ Constructors ]

        #region [ Methods ]

        /// <summary>
        /// Editing needs the base rule and a selected romaneio whose situação code is 1, so a row
        /// with code 2 cannot be edited. The base check runs first and short-circuits before
        /// Itens.Selecionado.Dto is read.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        /// <summary>
        /// Printing needs an existing list and a valid selection.
        /// </summary>
        private bool PodeImprimir()
        {
            return Itens != null && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Prints the romaneio, logs the print as a history entry, then offers to print the
        /// detachable stubs of the referenced CT-es.
        /// </summary>
        private void Imprimir()
        {
            try
            {
                var romaneioReemitir = new Reports.RomaneioConhecimentoTransporteEletronico(Itens.Selecionado.Dto);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(romaneioReemitir);

                // The entry reuses the current situação, so printing adds history without changing
                // the status.
                var novoHistoricoImpressao = new HistoricoRomaneioConhecimentoTransporteEletronicoDto()
                {
                    Situacao = Itens.Selecionado.Dto.Situacao,
                    DataHora = DateTime.Now,
                    Observacao = "Impresso gerado com sucesso",
                    RomaneioConhecimentoTransporteEletronicoReferencia = Itens.Selecionado.Dto.Id
                };

                // The history entry is written only after the printer call returns, so a failing
                // print records nothing. A failing history write still leaves the print done.
                var dtoAtualizado = AdicionarHistorico(novoHistoricoImpressao);
                AtualizarLista(dtoAtualizado);

                var conhecimentosReferenciados = dtoAtualizado.ConhecimentoTransporteEletronicoReferenciados.ToListEmptyWhenNull().ToList();

                // The prompt appears only when at least one CT-e is referenced. One CT-e gets the
                // singular question and two or more get the plural one.
                if (conhecimentosReferenciados.Count > 0)
                {
                    if (DialogoFactory.MostrarDialogoSimNao(conhecimentosReferenciados.Count > 1 ? "Deseja imprimir os canhotos destacáveis dos CT-es?" : "Deseja imprimir o canhoto destacável do CT-e?") == MessageBoxResult.Yes)
                    {
                        // Each stub is stamped with the logged-in company's name before the report
                        // is built.
                        conhecimentosReferenciados.ForEach(x => x.NomeEmpresa = DadosSistema.EmpresaLogada.Nome);
                        var relatorio = new Reports.CanhotosConhecimentoTransporteEletronicoReferenciado(conhecimentosReferenciados);
                        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the sequence is shown to the user and the remaining steps are
                // skipped.
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Command entry point: a null parameter, or one that is not a SituacaoMovimentacaoDto, is
        /// ignored silently.
        /// </summary>
        private void AdicionarSituacao(object obj)
        {
            var situacaoDto = obj as SituacaoMovimentacaoDto;

            if (HelperObject.IsNull(situacaoDto))
                return;

            AdicionarSituacao(situacaoDto);
        }

        private void AdicionarSituacao(SituacaoMovimentacaoDto situacaoDto)
        {
            try
            {
                string observacao = null;
                // Resolves the target situação from its code so its description and type can be
                // used below.
                var situacaoProximo = SituacoesMovimentacao.ObterPorCodigo(situacaoDto.Codigo);

                // Asks for an observation titled with the target situação's description. The
                // observation is mandatory only when the target is Cancelado. A None result
                // cancels without writing history.
                if ((DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", situacaoProximo.ObterDescricao(), obrigatorio: HelperObject.Is<Cancelado>(situacaoProximo)) == MessageBoxResult.None))
                {
                    return;
                }

                var dtoAtualizado = AdicionarHistorico(new HistoricoRomaneioConhecimentoTransporteEletronicoDto()
                {
                    Situacao = situacaoDto,
                    DataHora = DateTime.Now,
                    Observacao = string.IsNullOrEmpty(observacao) ? situacaoProximo.Descricao : HelperString.ToStringEmptyWhenNull(observacao),
                    RomaneioConhecimentoTransporteEletronicoReferencia = Itens.Selecionado.Dto.Id
                });
                AtualizarLista(dtoAtualizado);
            }
            catch (Exception exception)
            {
                // Unlike Imprimir, errors here show only the exception message in a confirmation
                // dialog.
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
        }

        /// <summary>
        /// The notification uses the romaneio number and the observation of its last history entry,
        /// which is the one just added. The list row is then replaced with the returned DTO and
        /// reselected by Id.
        /// </summary>
        private void AtualizarLista(RomaneioConhecimentoTransporteEletronicoDto dtoAtualizado)
        {
            _notification.MostrarNotificacao($"Romaneio de CT-e número {dtoAtualizado.Numero} - { dtoAtualizado.Historicos.LastOrDefault().Observacao}");
            Itens.Atualizar(dtoAtualizado);
            Itens.Posicionar(x => x.Dto.Id.Equals(dtoAtualizado.Id));
            Itens.Atualizar(dtoAtualizado);
            PodeEditar();
        }

        /// <summary>
        /// Calls the module service over the channel. The returned DTO is the romaneio with its
        /// history, as the service provides it.
        /// </summary>
        private RomaneioConhecimentoTransporteEletronicoDto AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoDto historico)
        {
            return _service.Canal<IRomaneioConhecimentoTransporteEletronicoModuleService, RomaneioConhecimentoTransporteEletronicoDto>(service => service.AdicionarHistorico(historico));
        }

        public ICommand ImprimirCommand { get; set; }

        public ICommand<object> AdicionarSituacaoCommand { get; set; }

        public ICommand AbrirMapaCommand { get; set; }

        /// <summary>
        /// Requires all three of the following: permission to view this report, the Administrador
        /// or AdministradorIndustria function, and the list not being in selection mode.
        /// </summary>
        private bool PodeVisualizar()
        {
            return DadosSistema.VerificarPermissao<RomaneioConhecimentoTransporteEletronico, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   !base.PodeSelecionar();
        }

        /// <summary>
        /// Maximizes the window and navigates to the report view. The VoltarAction passed along
        /// restores the window size when the user returns from it.
        /// </summary>
        private void Visualizar()
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            // The ItemModuloCreator value is passed to the report view as it stands.
            var parameters = new NavigationParameters
            {
                {
                    "ItemModuloCreator",
                    167
                },
                {
                    "VoltarAction",
                    new Action(delegate
                    {
                        HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                    })
                }
            };

            Navegar("RelatorioFichaView", delegate (NavigationResult navigationResult)
            {
            }, parameters);
        }

        private void AbrirMapa()
        {
            // Stops before the loader is shown when no romaneio DTO is selected.
            if(HelperObject.IsNull(Itens.Selecionado.Dto))
            {
                return;
            }

            // The loader stays visible until the finally block below, whether the route succeeds
            // or fails.
            LoaderProcessoService.MostrarLoader("Processando...");

            // The background task immediately hands an async lambda to ThreadPrincipal.Executar.
            // The loader is hidden only after the awaited CT-e lookup and route generation have
            // finished.
            Task.Run(() =>
            {
                ThreadPrincipal.Executar(async () =>
                {
                    try
                    {
                        // A blank Google Maps API key stops the process with an error before any
                        // address is added.
                        if(string.IsNullOrWhiteSpace(DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor))
                        {
                            throw new Exception("'Api_key' não definida nas configurações do sistema");
                        }

                        // Clears addresses left over from a previous map request, so routes do not
                        // accumulate.
                        _geradorDeRotasService.LimparEnderecos();
                        var empresa = DadosSistema.EmpresaLogada;

                        // The company address is added both first and last, so the route starts
                        // and ends at the company. The CT-e stops lie between those two.
                        _geradorDeRotasService.AdicionarEndereco(empresa.Numero, empresa.Logradouro, empresa.Bairro, empresa.Municipio.Nome, empresa.Municipio.Uf.Sigla, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                        // Only the referenced CT-e ids are known here. The full CT-es, with their
                        // parties and addresses, are fetched from the service.
                        var idsConhecimentoTransporteEletronicoReferenciados = Itens.Selecionado.Dto.ConhecimentoTransporteEletronicoReferenciados.Select(x => x.ConhecimentoTransporteEletronicoReferencia);

                        var conhecimentosTransporteEletronicos = await DadosSistema.GetService().Canal<IConhecimentoTransporteEletronicoModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronicoDto>>>(service => service.ObterConhecimentosTransporteEletronicoPorReferencia(idsConhecimentoTransporteEletronicoReferenciados));

                        foreach (var conhecimentoTransporteEletronico in conhecimentosTransporteEletronicos)
                        {
                            // One stop is added per CT-e returned, in the order the service
                            // returns them.
                            EnderecoDto enderecoConhecimentoTransporteEletronico = RetornarEndereco(conhecimentoTransporteEletronico);

                            _geradorDeRotasService.AdicionarEndereco(enderecoConhecimentoTransporteEletronico, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);
                        }

                        _geradorDeRotasService.AdicionarEndereco(empresa.Numero, empresa.Logradouro, empresa.Bairro, empresa.Municipio.Nome, empresa.Municipio.Uf.Sigla, DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);
                        // The route is calculated after all stops are in place. The string
                        // GerarRota returns is then opened through Process.Start.
                        _geradorDeRotasService.CalcularRota(DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);
                        Process.Start(_geradorDeRotasService.GerarRota());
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

        /// <summary>
        /// Picks a stop address from the party matching TipoTomador. That party's delivery address
        /// is used unless it is an EnderecoDtoNull, in which case the principal address is used.
        /// For example, TipoTomador.Expedidor with an EnderecoDtoNull delivery address yields
        /// Expedidor.EnderecoPrincipal.
        /// </summary>
        private EnderecoDto RetornarEndereco(MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronico)
        {
            switch (conhecimentoTransporteEletronico.TipoTomador)
            {
                case TipoTomador.Remetente:
                    return HelperObject.Is<EnderecoDtoNull>(conhecimentoTransporteEletronico.Remetente.EnderecoEntrega) ?
                        conhecimentoTransporteEletronico.Remetente.EnderecoPrincipal :
                        conhecimentoTransporteEletronico.Remetente.EnderecoEntrega;
                case TipoTomador.Expedidor:
                    return HelperObject.Is<EnderecoDtoNull>(conhecimentoTransporteEletronico.Expedidor.EnderecoEntrega) ?
                        conhecimentoTransporteEletronico.Expedidor.EnderecoPrincipal :
                        conhecimentoTransporteEletronico.Expedidor.EnderecoEntrega;
                case TipoTomador.Recebedor:
                    return HelperObject.Is<EnderecoDtoNull>(conhecimentoTransporteEletronico.Recebedor.EnderecoEntrega) ?
                        conhecimentoTransporteEletronico.Recebedor.EnderecoPrincipal :
                        conhecimentoTransporteEletronico.Recebedor.EnderecoEntrega;
                case TipoTomador.Destinatario:
                    return HelperObject.Is<EnderecoDtoNull>(conhecimentoTransporteEletronico.Destinatario.EnderecoEntrega) ?
                        conhecimentoTransporteEletronico.Destinatario.EnderecoPrincipal :
                        conhecimentoTransporteEletronico.Destinatario.EnderecoEntrega;
                // Any other TipoTomador value uses the Tomador party, with the same
                // delivery-then-principal rule.
                default:
                    return HelperObject.Is<EnderecoDtoNull>(conhecimentoTransporteEletronico.Tomador.EnderecoEntrega) ?
                        conhecimentoTransporteEletronico.Tomador.EnderecoPrincipal :
                        conhecimentoTransporteEletronico.Tomador.EnderecoEntrega;
            }
        }

        #endregion [ Methods ]

        /// <summary>
        /// Bound to the report screen and guarded by PodeVisualizar.
        /// </summary>
        public ICommand VisualizarRelatorioCommand { get; set; }
    }
}
