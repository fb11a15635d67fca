/*
 * Backs a cheque list screen on top of the generic ListaEntity base, which is given the add and
 * update form view names and the active and inactive item sources. The Desativar, Compensar,
 * Devolver and Repassar actions follow one pattern. Each asks the user for input in a dialog,
 * stops on any result other than OK, and sends an AcaoChequeDto for the selected cheque through
 * _service.Canal. It then refreshes the list and shows a notification. Adicionar, Editar and
 * Duplicar open the form views and pass a ChequeViewModel as a navigation parameter. Duplicar also
 * subscribes once to NavigationService.Navigated so it can pick up the cheque that comes back.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Cheques.Views;
using Otus.Navegacao;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Application.Main.Dto;

namespace Otus.Modulo.Cheques.ViewModels
{
    /// <summary>
    /// The two string arguments to the base constructor name the form views that ViewAdicionarFicha
    /// and ViewAtualizarFicha refer to in Adicionar, Editar and Duplicar.
    /// </summary>
    public class ChequeListaViewModel : ListaEntity<ChequeDto, ChequeViewModel, IChequeModuleService, Cheque>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;

        public ChequeListaViewModel(ISessao sessao, IWService service, INotificacao notificacao, IEntityAtivos<ChequeDto, IChequeModuleService> ativos,
            IEntityInativos<ChequeDto, IChequeModuleService> inativos)
            : base(sessao, "ChequeFichaAdicionarView", "ChequeFichaAtualizarView", ativos, inativos)
        {
            _service = service;
            _notificacao = notificacao;
            // DuplicarCommand is the only command created without a can-execute predicate, so
            // nothing in this class disables it.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            DuplicarCommand = new AsyncCommand(Duplicar);
            DesativarCommand = new DelegateCommand(Desativar, PodeDesativar);
            CompensarCommand = new DelegateCommand(Compensar, PodeCompensar);
            DevolverCommand = new DelegateCommand(Devolver, PodeDevolver);
            RepassarCommand = new DelegateCommand(Repassar, PodeRepassar);
        }

        /// <summary>
        /// PodeCompensar, PodeDesativar, PodeDevolver and PodeRepassar are computed properties that
        /// read the selected Dto and raise no notifications of their own, so they are re-announced
        /// whenever the selection changes.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            RaisePropertyChanged(() => PodeCompensar);
            RaisePropertyChanged(() => PodeDesativar);
            RaisePropertyChanged(() => PodeDevolver);
            RaisePropertyChanged(() => PodeRepassar);
        }

        #region Visualizar

        private bool PodeVisualizar()
        {
            // This needs three things: the VisualizarRelatorio permission on Cheque, a function
            // allowed for Administrador or AdministradorIndustria, and PodeSelecionar() returning
            // false.
            return DadosSistema.VerificarPermissao<Cheque, VisualizarRelatorio>()
                && DadosSistema.PodeExecutarFuncao(new[] { typeof(Administrador), typeof(AdministradorIndustria) }) && (!PodeSelecionar());
        }

        private void Visualizar()
        {
            // The window is maximized for the report view, and the VoltarAction parameter restores
            // it when the report view invokes that action.
            Resolucao.To<ResolucaoBase>().Maximizar();

            var navigationParamenters = new NavigationParameters
            {
                {"ItemModuloCreator", (int) ModuleCreator.Cheque},
                {
                    "VoltarAction", new Action(() =>
                    {
                        Resolucao.To<ResolucaoBase>().Restaurar();
                    })
                }
            };

            Navegar("RelatorioFichaView",
                navigationResult =>
                {
                }, navigationParamenters);
        }

        public ICommand VisualizarRelatorioCommand { get; set; }

        #endregion

        #region Desativar

        public bool PodeDesativar
        {
            // This adds the Ativo check on top of base.PodeEditar(), which gives the same result
            // as the PodeEditar override below.
            get { return base.PodeEditar() && Itens.Selecionado.Dto.Ativo; }
        }

        public override bool PodeEditar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Ativo;
        }

        private void Desativar()
        {
            string observacao = string.Empty;

            // The dialog starts with an empty observation, and cancelling leaves the cheque
            // untouched with no service call.
            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação",
                $"Informe uma observação para desativar o cheque número {Itens.Selecionado.Numero}.",
                null, false, false, false, null, false, true) != MessageBoxResult.OK)
                return;

            var result = _service.Canal(x => x.DesativarCheque(new AcaoChequeDto()
            {
                Observacao = observacao.ToStringEmptyWhenNull(),
                IdCheque = Itens.Selecionado.Dto.Id
            }));

            _notificacao.MostrarNotificacao($"Cheque número {result.Numero} foi desativado");
            // Unlike Compensar, Devolver and Repassar, which patch a single row, this re-runs the
            // whole search with the argument 1.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        public ICommand DesativarCommand { get; set; }

        #endregion

        #region Compensar

        public bool PodeCompensar
        {
            get
            {
                // The selected cheque must be active and neither Devolvido nor Repassado. For
                // example, an active Repassado cheque gives false here but true for PodeDevolver.
                return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Situacao != SituacaoCheque.Devolvido
                    && Itens.Selecionado.Dto.Situacao != SituacaoCheque.Repassado;
            }
        }

        private void Compensar()
        {
            string informacao;
            DateTime data;

            // The date dialog is pre-filled with the cheque's Emissao date, and the second output
            // collects an optional observation.
            if (DialogoFactory.MostrarDialogoEntradaDataString(out data, Itens.Selecionado.Dto.Emissao, "Data de compensação",
                $"Informe a data de compensação do cheque número {Itens.Selecionado.Numero}.", out informacao, string.Empty, true,
                "Observação (Ex.: Banco onde foi compensado)") != MessageBoxResult.OK)
                return;

            var result = _service.Canal(x => x.CompensarCheque(new AcaoChequeDto()
            {
                Observacao = informacao,
                Data = data,
                IdCheque = Itens.Selecionado.Dto.Id
            }));

            // Only the affected row is replaced, using the Dto returned by the service, so the
            // list shows the new situation without a new search.
            Itens.Atualizar(result);
            _notificacao.MostrarNotificacao($"Cheque número {result.Numero} foi compensado");
        }

        public ICommand CompensarCommand { get; set; }

        #endregion

        #region Duplicar

        private async Task Duplicar()
        {
            var dto = Itens.Selecionado.Dto;
            // The selected Dto is first reloaded from the service, so Duplicar() runs on current
            // server data and not on the list row.
            dto = await _service.Canal(service => service.AtualizarDtoAsync(dto));

            dto.Duplicar();

            Navegar(ViewAdicionarFicha, navigationResult =>
            {
                // Only a navigation result of true (not false or null) changes the list state.
                if ((bool?) navigationResult.Result != true)
                    return;

                Itens.Estado.AlterarEdicao();
            }, new NavigationParameters
            {
                {
                    "ChequeViewModel",
                    new ChequeViewModel(dto, Sessao.Perfis.ItemSelecionado.Empresa)
                }
            });

            // The handler is attached after Navegar returns, and it detaches itself on the first
            // Navigated event it receives.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        public ICommand DuplicarCommand { get; set; }

        #endregion

        #region Editar

        protected override async Task Editar()
        {
            // As in Duplicar, the Dto is reloaded from the service before the form opens, so the
            // update form starts from current data.
            var dto = await _service.Canal(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));

            Navegar(ViewAtualizarFicha, navigationResult =>
            {
                if ((bool?) navigationResult.Result != true)
                    return;

                Itens.Estado.AlterarEdicao();
            }, new NavigationParameters
            {
                {
                    "ChequeViewModel",
                    new ChequeViewModel(dto, Sessao.Perfis.ItemSelecionado.Empresa)
                }
            });
        }

        #endregion

        #region Adicionar

        protected override void Adicionar()
        {
            this.Navegar(ViewAdicionarFicha, navigationResult =>
            {
                if ((bool?) navigationResult.Result != true)
                    return;

                // A fresh ChequeDto is passed, and only a true result moves the list into the
                // adding state.
                Itens.Estado.AlterarAdicao();
            }, new NavigationParameters
            {
                {"ChequeViewModel", new ChequeViewModel(new ChequeDto(), Sessao.Perfis.ItemSelecionado.Empresa)}
            });
        }

        #endregion

        #region NavigationService

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // Unsubscribing first means each Duplicar call is handled at most once, even when the
            // checks below return early.
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            var dtoResult = regionNavigationEventArgs.NavigationContext.Parameters["ChequeDto"] as ChequeDto;

            // The handler does nothing unless the navigation went back to ChequeListaView and
            // carried a "ChequeDto" parameter of that type.
            if (regionNavigationEventArgs.Uri.OriginalString != typeof(ChequeListaView).Name || dtoResult == null)
                return;

            // On a match, the list is cleared and left holding only the returned cheque.
            Itens.Limpar();

            Itens.Adicionar(new[] { dtoResult });
        }

        #endregion

        #region Devolver

        public bool PodeDevolver
        {
            // This is looser than PodeCompensar: Repassado cheques can still be returned, but
            // Devolvido ones cannot.
            get { return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Situacao != SituacaoCheque.Devolvido; }
        }

        private void Devolver()
        {
            string informacao;
            DateTime data;

            // The flow matches Compensar: the date defaults to Emissao, and anything other than OK
            // aborts before the service call.
            if (DialogoFactory.MostrarDialogoEntradaDataString(out data, Itens.Selecionado.Dto.Emissao, "Data de devolução",
                $"Informe a data de devolução do cheque número {Itens.Selecionado.Numero}.", out informacao, string.Empty, true,
                "Observação") != MessageBoxResult.OK)
                return;

            var result = _service.Canal(x => x.DevolverCheque(new AcaoChequeDto()
            {
                Observacao = informacao,
                IdCheque = Itens.Selecionado.Dto.Id,
                Data = data
            }));

            // The row is updated in place from the service result, the same way as in Compensar.
            Itens.Atualizar(result);
            _notificacao.MostrarNotificacao($"Cheque número {result.Numero} foi devolvido");
        }

        public ICommand DevolverCommand { get; set; }

        #endregion

        #region Repassar

        public bool PodeRepassar
        {
            get
            {
                // This is the strictest check. Besides being active and neither Devolvido nor
                // Repassado, the cheque must not have IsChequeEmitido set.
                return Itens != null && Itens.SelecionadoValido && !Itens.Selecionado.Dto.IsChequeEmitido
                    && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Situacao != SituacaoCheque.Devolvido
                    && Itens.Selecionado.Dto.Situacao != SituacaoCheque.Repassado;
            }
        }

        private void Repassar()
        {
            string informacao;
            DateTime data;

            if (DialogoFactory.MostrarDialogoEntradaDataString(out data, Itens.Selecionado.Dto.Emissao, "Data de repasse",
                $"Informe a data de repasse do cheque número {Itens.Selecionado.Numero}.", out informacao, string.Empty, true,
                "Observação (Ex.: Destinatário do cheque)") != MessageBoxResult.OK)
                return;

            // The service receives the chosen date and observation for the selected cheque, and
            // the returned Dto both replaces the row and supplies the number shown in the
            // notification.
            var result = _service.Canal(x => x.RepassarCheque(new AcaoChequeDto()
            {
                Observacao = informacao,
                IdCheque = Itens.Selecionado.Dto.Id,
                Data = data
            }));

            Itens.Atualizar(result);
            _notificacao.MostrarNotificacao($"Cheque número {result.Numero} foi repassado");
        }

        public ICommand RepassarCommand { get; set; } 

        #endregion
    }
}
