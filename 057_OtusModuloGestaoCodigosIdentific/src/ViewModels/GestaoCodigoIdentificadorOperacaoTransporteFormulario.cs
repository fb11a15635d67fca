/*
 * Builds the CIOT management form and handles its user actions. The constructor keeps the cancel
 * and close callbacks, builds the search tab inside ThreadPrincipal.Executar, and then selects the
 * first tab. Cancelar and AcessarEncerramento read the selected grid row through the search tab's
 * view model and confirm with dialogs. Cancelar then calls the cancel callback with a reason.
 * AcessarEncerramento instead opens a single closing tab loaded with the linked MDF-e. Encerrar
 * takes the DTO from that tab, confirms, calls the close callback and removes the tab. The Pode*
 * methods enable each action only while the matching tab's view model type is selected.
 */
using System;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.ViewModels
{
    public class GestaoCodigoIdentificadorOperacaoTransporteFormulario : Formulario
    {
        /// <summary>
        /// The callback signatures match the ficha view model's Cancelar and Encerrar methods,
        /// which send the request to the service.
        /// </summary>
        private readonly Action<CodigoIdentificadorOperacaoTransporteDto, string> _cancelar;
        private readonly Action<CodigoIdentificadorOperacaoTransporteDto, PefEncerramentoRequestDto> _encerrar;

        /// <summary>
        /// Kept so every action can read the selected row from the search tab even while the
        /// closing tab is selected. It is assigned in ProjetarAbas, so it stays null until that
        /// code has run.
        /// </summary>
        private CodigoIdentificadorOperacaoTransporteViewModel _codigoIdentificadorOperacaoTransporteViewModel;
        private CodigoIdentificadorOperacaoTransporteAbaViewModel _codigoIdentificadorOperacaoTransporteAbaViewModel;

        public GestaoCodigoIdentificadorOperacaoTransporteFormulario(
            Action<DateTime, DateTime> obterObjetos,
            Action<CodigoIdentificadorOperacaoTransporteDto, string> cancelar,
            Action<CodigoIdentificadorOperacaoTransporteDto, PefEncerramentoRequestDto> encerrar)
        {
            _cancelar = cancelar;
            _encerrar = encerrar;

            ThreadPrincipal.Executar(() =>
                                     {
                                         ProjetarAbas(obterObjetos);
                                     });

            PosicionarNaPrimeiraAba();
        }

        /// <summary>
        /// The search view model receives obterObjetos, which lets its Pesquisar command reach the
        /// query. It is wrapped in a tab view model before being added to the form.
        /// </summary>
        private void ProjetarAbas(Action<DateTime, DateTime> obterObjetos)
        {
            _codigoIdentificadorOperacaoTransporteViewModel = new CodigoIdentificadorOperacaoTransporteViewModel(obterObjetos);


            _codigoIdentificadorOperacaoTransporteAbaViewModel = new CodigoIdentificadorOperacaoTransporteAbaViewModel(_codigoIdentificadorOperacaoTransporteViewModel);


            AdicionarProjetarAbas(_codigoIdentificadorOperacaoTransporteAbaViewModel);
        }

        public bool PodeCancelar(object obj)
        {
            // True only when the selected tab's view model has exactly the search view model's
            // type.
            return ViewModelAbaSelecionada.IsExactlyObject<CodigoIdentificadorOperacaoTransporteViewModel>();
        }

        public void Cancelar(object obj)
        {
            // obj is the element passed as the command parameter. The grid named SelecaoObjetos is
            // looked up inside it, and an exception is thrown if the grid is missing.
            var registroSelecionado = _codigoIdentificadorOperacaoTransporteViewModel.RetornarItemSelecionado(obj);

            if (registroSelecionado.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado", false);
                return;
            }
            var motivo = string.Empty;
            // Anything other than Yes abandons the action before a reason is requested.
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja cancelar o CIOT {registroSelecionado.IdOperacaoTransporte} do MDF-e {registroSelecionado.NumeroMdfe}?") != MessageBoxResult.Yes) return;
            // The reason dialog must return OK, otherwise nothing is sent to the callback.
            if (DialogoFactory.MostrarDialogoEntradaString(ref motivo, "Motivo", "Informe o motivo para cancelamento do CIOT selecionado", new Pergunta()) != MessageBoxResult.OK) return;
            // Lowercases the reason and then applies PrimeiraLetraMaiuscula. A null reason stays
            // null because of the ?. operator.
            motivo = motivo?.ToLower().PrimeiraLetraMaiuscula();
            _cancelar.Invoke(registroSelecionado, motivo);
        }

        public bool PodeAcessarEncerramento(object obj)
        {
            return ViewModelAbaSelecionada.IsExactlyObject<CodigoIdentificadorOperacaoTransporteViewModel>();
        }

        public void AcessarEncerramento(object obj)
        {
            var registroSelecionado = _codigoIdentificadorOperacaoTransporteViewModel.RetornarItemSelecionado(obj);
            if (registroSelecionado.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado", false);
                return;
            }
            // Loads the MDF-e by the row's reference through the shared service channel. The
            // closing tab is built from both this DTO and the selected row.
            var dtoMdfe =
                DadosSistema.GetService()
                            .Canal<IManifestoEletronicoDocumentoFiscalModuleService, ManifestoEletronicoDocumentoFiscalDto>(service => service.ObterPorReferenciaAsync(registroSelecionado.ManifestoEletronicoDocumentoFiscalReferencia));
            // Removes any closing tab already open, so at most one exists. With none open,
            // FirstOrDefault yields null, and that value is passed to RemoverAba.
            RemoverAba(Abas.FirstOrDefault(aba => aba is EncerrarCodigoIdentificadorOperacaoTransporteAbaViewModel));
            InserirProjetarAba(new EncerrarCodigoIdentificadorOperacaoTransporteAbaViewModel(new EncerrarCodigoIdentificadorOperacaoTransporteViewModel(dtoMdfe, registroSelecionado)));
            // Selecting the new last tab makes PodeEncerrar true.
            PosicionarNaUltimaAba();
        }

        public bool PodeEncerrar(object obj)
        {
            return ViewModelAbaSelecionada.IsExactlyObject<EncerrarCodigoIdentificadorOperacaoTransporteViewModel>();
        }

        public void Encerrar(object obj)
        {
            // The row still comes from the search tab's grid found under obj, not from the closing
            // tab's own data.
            var registroSelecionado = _codigoIdentificadorOperacaoTransporteViewModel.RetornarItemSelecionado(obj);

            var dto = ViewModelAbaSelecionada.To<EncerrarCodigoIdentificadorOperacaoTransporteViewModel>().ObterDto();

            // Declining the confirmation leaves the closing tab open with its data.
            if (DialogoFactory.MostrarDialogoSimNao($"Deseja encerrar o CIOT {registroSelecionado.IdOperacaoTransporte} do MDF-e {registroSelecionado.NumeroMdfe}?") != MessageBoxResult.Yes) return;
            _encerrar.Invoke(registroSelecionado, dto);
            // The tab is removed right after the callback is invoked. The ficha's Encerrar does
            // not wait for the service answer, so removal happens regardless of the outcome.
            RemoverAba(Abas.FirstOrDefault(aba => aba is EncerrarCodigoIdentificadorOperacaoTransporteAbaViewModel));
        }
    }
}
