/*
 * Serves as the list screen view model for delivery-control records. Its commands print the
 * record, print a guarantee of pending deliveries, register a delivery, add a status to the
 * history and open a report screen. Most of these commands, and editing, depend on the selected
 * record's status code: code 1 allows editing, registering a delivery and both pending prints, and
 * code 3 allows the concluded print. When the selection changes, the visibility properties are
 * raised again so bound controls re-read them. Server calls go through the injected service
 * channel, and a record returned by the server replaces the selected entry in the list.
 */
namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    #region using.
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.Style.Base.Icons;
    using MelriRa.Infrastructure.Crosscutting.Style.SelectListResources;
    using Infraestrutura.ViewModels;
    using Otus.Modulo.ControlesEntrega.Reports;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.ViewModels.Options;
    using Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Modulo.ControlesEntrega.Views;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Model.Comum;
    using MelriRa.Infrastructure.Crosscutting.Style.Base;
    using Prism.Regions;
    #endregion

    /// <summary>
    /// The base class gets the session and the type names of the add and update form views, which
    /// it uses for its own add and edit navigation.
    /// </summary>
    public class ControleEntregaListaViewModel : ListaManutencaoBase<ControleEntregaDto, ControleEntregaViewModel, ControleEntrega>
    {        
        #region Fields.
        /// <summary>
        /// Opens calls to the person and delivery-control module services through Canal, which
        /// returns each call's result.
        /// </summary>
        private readonly IWService _service;        
        #endregion

        #region Construtors.
        /// <summary>
        /// Obtém uma instância do tipo <see cref="ControleEntregaListaViewModel"/>.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="sessao"></param>
        /// <param name="filtro"></param>
        public ControleEntregaListaViewModel(IWService service, ISessao sessao, IEntityFiltroControleEntrega<ControleEntregaDto, IControleEntregaModuleService> filtro) :
            base(sessao, typeof(ControleEntregaFichaAdicionarView).Name, typeof(ControleEntregaFichaAtualizarView).Name)
        {
            _service = service;            
            // The second argument of each DelegateCommand is its can-execute check, so print,
            // delivery and report commands are disabled whenever those checks return false.
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            ImprimirGarantiaEntregaPendenteCommand = new DelegateCommand(ImprimirGarantiaEntregaPendente, PodeImprimirGarantiaEntregaPendente);            
            // This command has no can-execute check; the handler filters the argument itself.
            AdicionarSituacaoCommand = new DelegateCommand<object>(AdicionarSituacao);
            RegistrarEntregaCommand = new DelegateCommand(RegistrarEntrega, PodeRegistrarEntrega);
            // The injected filter is cast to the concrete filter type before being added as a
            // search option on Pesquisa.
            Pesquisa.AdicionarOpcao(filtro as EntityFiltroControleEntrega<ControleEntregaDto, IControleEntregaModuleService>);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }
        #endregion

        #region Public.
        /// <summary>
        /// Método change nos dados do objeto.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyChangedEventArgs"></param>
        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            // After the base handling, only a change of "Selecionado" refreshes the three
            // visibility properties; other property names stop here.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado")) return;            
            RaisePropertyChanged(() => RegistrarEntregaVisivel);            
            RaisePropertyChanged(() => ImprimirVisivel); 
            RaisePropertyChanged(() => ImprimirGarantiaEntregaPendenteVisivel);           
        }

        private bool PodeImprimir()
        {
            // Printing needs a valid selection whose status code is 1 or 3; for example, a record
            // with status 2 returns false and the print button is hidden.
            return Itens != null && Itens.SelecionadoValido && (Itens.Selecionado.Dto.Situacao.Codigo == 1 || Itens.Selecionado.Dto.Situacao.Codigo == 3);
        }

        public bool ImprimirVisivel
        {
            get
            {
                return PodeImprimir();
            }
        }

        private void Imprimir()
        {
            Relatorio relatorio = null;

            // The configuration flag picks the 40-column layouts instead of the standard ones;
            // both branches choose the report by the same status codes.
            if (ConfiguracaoDto.Saida.UsarImpresso40ColunasControleEntrega.Valor)
            {
                if (Itens.Selecionado.Dto.Situacao.Codigo == 1)
                    relatorio = new ImpressoControleEntregaPendente40Colunas(Itens.Selecionado.Dto);
                if (Itens.Selecionado.Dto.Situacao.Codigo == 3)
                    relatorio = new ImpressoControleEntregaConcluido40Colunas(Itens.Selecionado.Dto);
                // The report stays null when the status is neither 1 nor 3, and then nothing is
                // shown.
                if (relatorio == null) return;
                relatorio.Processar().ShowPreviewDialog();
            }
            else
            {
                if (Itens.Selecionado.Dto.Situacao.Codigo == 1)
                    relatorio = new ImpressoControleEntregaPendente(Itens.Selecionado.Dto);
                if (Itens.Selecionado.Dto.Situacao.Codigo == 3)
                    relatorio = new ImpressoControleEntregaConcluido(Itens.Selecionado.Dto);
                if (relatorio == null) return;
                relatorio.Processar().ShowPreviewDialog();
            }

        }

        private bool PodeImprimirGarantiaEntregaPendente()
        {
            return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        public bool ImprimirGarantiaEntregaPendenteVisivel
        {
            get
            {
                return PodeImprimirGarantiaEntregaPendente();
            }
        }

        private void ImprimirGarantiaEntregaPendente()
        {
            // Loads the logged-in company as a PessoaDto from the server so the guarantee report
            // can include it as Empresa.
            var empresa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            // Only items with pending quantity above zero go to the report; if every item is fully
            // delivered the guarantee prints with no items.
            var dto = new ControleEntregaGarantiaEntregaPendenteDto
            {
                Cliente = Itens.Selecionado.Dto.Cliente,
                Empresa = empresa,
                MovimentacoesReferenciadas = Itens.Selecionado.Dto.MovimentacoesReferenciadas,
                Numero = Itens.Selecionado.Dto.Numero,
                Itens = Itens.Selecionado.Dto.Itens.Where(x => x.QuantidadePendente > 0),
                Observacao = Itens.Selecionado.Dto.Observacao
            };

            if (ConfiguracaoDto.Saida.UsarImpresso40ColunasControleEntrega.Valor)
            {
                new GarantiaEntregaPendente40Colunas(dto).Processar().ShowPreviewDialog();
            }
            else
            {
                new GarantiaEntregaPendente(dto).Processar().ShowPreviewDialog();
            }            
        }

        private bool PodeRegistrarEntrega()
        {
            // Delivery can be registered only for a valid selection whose status code is 1.
            return Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        public bool RegistrarEntregaVisivel
        {
            get { return PodeRegistrarEntrega(); }
        }

        private void RegistrarEntrega()
        {
            var dto = Itens.Selecionado.Dto;
            // The selected record is wrapped in a new RegistroEntregaViewModel and passed to the
            // form under that type's name; the navigation result is ignored.
            Navegar(typeof(RegistroEntregaFichaView).Name, result => { }, new NavigationParameters
            {
                {typeof(RegistroEntregaViewModel).Name, new RegistroEntregaViewModel(dto)}
            });
        }

        private void AdicionarSituacao(object obj)
        {
            var situacao = obj as SituacaoControleEntregaDto;
            if (HelperObject.IsNull(situacao)) return;
            // A status with code 1 is ignored here, so this command never adds code 1 to the
            // history.
            if (situacao.Codigo == 1) return;
            AdicionarSituacao(situacao);
        }

        private void AdicionarSituacao(SituacaoControleEntregaDto controleEntregaDto)
        {
            try
            {                
                // Concluding (code 3) while any item still has pending quantity asks for
                // confirmation, and any answer other than Yes cancels.
                if (controleEntregaDto.Codigo == 3)
                {
                    if (Itens.Selecionado.Dto.Itens.Any(x => x.QuantidadePendente > 0))
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("Existem itens com quantidade pendente neste controle. Deseja concluir mesmo assim?") != MessageBoxResult.Yes)
                            return;
                    }
                }

                string observacao = null;
                // The status's Observacao is passed as the dialog's third argument; if the dialog
                // returns false, no history is sent.
                if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", controleEntregaDto.Observacao) == false) return;

                // The history entry is stamped with the local time and points to the selected
                // record by Id; a null observation is stored as an empty string.
                var historico = new ControleEntregaHistoricoDto
                {
                    Situacao = controleEntregaDto,
                    Data = DateTime.Now,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao),
                    ControleEntregaReferencia = Itens.Selecionado.Dto.Id
                };

                // The server adds the history and returns the updated control record, which
                // Itens.Atualizar puts in place of the current entry.
                var controleEconomico = _service.Canal<IControleEntregaModuleService, ControleEntregaDto>(service => service.AdicionarHistorico(historico));                
                Itens.Atualizar(controleEconomico);
            }
            catch (Exception ex)
            {
                // Any failure in the dialogs or the server call is shown as a message, and the
                // list is left as it was.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        private bool PodeVisualizar()
        {
            // All three conditions must hold: permission to view the report, one of the two
            // administrator functions, and PodeSelecionar returning false.
            return DadosSistema.VerificarPermissao<ControleEntrega, VisualizarRelatorio>() &&
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                !PodeSelecionar();
        }
        private void Visualizar()
        {
            // The window is maximized before opening the report view, and the VoltarAction passed
            // along restores it when the report view runs that action.
            Resolucao.To<ResolucaoBase>().Maximizar();
            Navegar("RelatorioFichaView", navigationResult => { }, new NavigationParameters
            {
                { "ItemModuloCreator", 66 },
                {
                    "VoltarAction",
                    new Action(() =>
                        {
                            Resolucao.To<ResolucaoBase>().Restaurar();
                        })
                }
            });
        }


        public override bool PodeEditar()
        {
            // Editing is allowed only while the base allows it and the selected record still has
            // status code 1.
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }
        #endregion

        #region Properious.

        /// <summary>
        /// The command properties are assigned once in the constructor.
        /// </summary>
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand<object> AdicionarSituacaoCommand { get; set; }
        public ICommand RegistrarEntregaCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand ImprimirGarantiaEntregaPendenteCommand { get; set; }
        #endregion


    }
}
