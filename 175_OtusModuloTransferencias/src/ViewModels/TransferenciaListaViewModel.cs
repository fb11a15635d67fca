/*
 * View model for the transfer list screen, adding reversal and a report shortcut to the generic
 * reference list. Estornar asks for confirmation and calls the service on the selected item. It
 * then writes the returned DTO back into the list and keeps that item selected by Id. PodeEstornar
 * checks the session permission, a valid selection and the item's situation. Each change of
 * Selecionado re-raises EstornarVisivel so that bound controls follow the new selection.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Microsoft.Practices.ObjectBuilder2;
using Otus.Infraestrutura.Helper.ServicoHelper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Utils.PropertyExtension;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransferencias;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaListaViewModel : ListaReferencia<TransferenciaDto, TransferenciaViewModel, ITransferenciaModuleService, Transferencia>
    {
        /// <summary>
        /// Maximizes the layout before opening RelatorioFichaView and passes that view a back
        /// action that restores the layout, so going back undoes the maximize.
        /// </summary>
        private void Visualizar()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();

            var navigationParameters = new NavigationParameters();
            navigationParameters.Add("ItemModuloCreator", ItemModulo.Transferencias);
            navigationParameters.Add("VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar()));

            Navegar("RelatorioFichaView", navigationResult => { }, navigationParameters);
        }

        /// <summary>
        /// Needs the report permission, one of the three listed system functions, and
        /// PodeSelecionar to be false.
        /// </summary>
        private bool PodeVisualizar()
        {
            return Sessao.VerificarPermissao<Transferencia, VisualizarRelatorio>()
                   && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
                   && !PodeSelecionar();
        }

        private async void Estornar()
        {
            // Any answer other than Yes cancels before any service call is made.
            if (DialogoFactory.MostrarDialogoSimNao("Confirmar estorno do lançamento selecionado?") != MessageBoxResult.Yes)
                return;
            try
            {
                // Replacing the list entry with the returned DTO and then repositioning by Id
                // keeps the same row selected, now showing its updated situation.
                var dto = await _service.Canal<ITransferenciaModuleService, Task<TransferenciaDto>>(x => x.EstornarAsync(Itens.ObterDtoItemSelecionado()));
                Itens.Atualizar(dto);
                Itens.Posicionar(x => x.Dto.Id == dto.Id);
            }
            catch (Exception ex)
            {
                // Service failures are shown in a dialog instead of escaping this async void
                // method.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        public bool PodeEstornar
        {
            get
            {
                if (!Sessao.VerificarPermissao<Transferencia, PermitirEstornar>())
                    return false;

                if (HelperObject.IsNull(Itens) || !Itens.SelecionadoValido)
                    return false;

                // An item that is already in the Estornado situation cannot be reversed again.
                return Situacoes.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo).IsNot<Estornado>();
            }
        }

        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);

            // Other property changes stop after the base handling; only a new selection refreshes
            // EstornarVisivel.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
                return;

            RaisePropertyChanged(() => EstornarVisivel);
        }

        public bool EstornarVisivel
        {
            get { return PodeEstornar; }
        }

        public ICommand EstornarCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
    }
}
