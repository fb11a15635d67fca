/*
 * Drives the gift-voucher list screen. On top of the inherited list behaviour, it adds commands to
 * effect, print and cancel the selected voucher, and it narrows when editing is allowed. Every
 * guard tests the selected DTO's Efetivacao, Cancelamento, Movimentacao and Quitacao members
 * against their Null types and requires SelecionarVisivel to be false. Effecting and cancelling
 * call the module service through _service.Canal, then Itens.Atualizar replaces the selected entry
 * with the returned DTO, so later guard checks read the new state. Printing offers an A4 preview
 * or an 80 mm non-fiscal printout.
 */
using DevExpress.Mvvm;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ValesPresente.Reports;
using Otus.Modulo.ValesPresente.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using segSistema = MelriRa.Infrastructure.Crosscutting.Module.ValePresente;

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class ValePresenteListaViewModel : ListaReferencia<ValePresenteDto, ValePresenteViewModel, IValePresenteModuleService, segSistema>
    {
        #region Fields

        /// <summary>
        /// Used only by the 80 mm branch of Imprimir(ValePresenteDto).
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;        
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Gives the base the names of the add and update view types and the active and inactive
        /// entity sources, in that order.
        /// </summary>
        public ValePresenteListaViewModel(ISessao sessao, IWService service, IImpressoraNaoFiscalService impressoraNaoFiscalService,
                                          IEntityAtivos<ValePresenteDto, IValePresenteModuleService> ativos,
                                          IEntityInativos<ValePresenteDto, IValePresenteModuleService> inativos)
                                            : base(sessao, typeof(ValePresenteFichaAdicionarView).Name, typeof(ValePresenteFichaAtualizarView).Name, service, new IEntityBase<ValePresenteDto, IValePresenteModuleService>[] { ativos, inativos })
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // Effecting and cancelling await the server, so they use AsyncCommand, while printing
            // is synchronous and uses DelegateCommand. Each command is paired with its Pode*
            // predicate as its can-execute check.
            EfetivarCommand = new AsyncCommand(Efetivar, PodeEfetivar);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            CancelarCommand = new AsyncCommand(Cancelar, PodeCancelar);
        }            
        /// <summary>
        /// Cancelling needs an active, valid selection whose Efetivacao is not the null type
        /// (already effected) and whose Cancelamento, Movimentacao and Quitacao are the null types.
        /// </summary>
        private bool PodeCancelar()
        {
            // Returns false rather than throwing while Itens is still null.
            if (Itens == null)
                return false;

            return Itens.SelecionadoValido
                && Itens.Selecionado.Ativo
                && Itens.Selecionado.Dto.Cancelamento.IsExactlyObject<ValePresenteCancelamentoDtoNull>()
                && Itens.Selecionado.Dto.Movimentacao.Is<ValePresenteMovimentacaoDtoNull>()
                && Itens.Selecionado.Dto.Quitacao.Is<ValePresenteQuitacaoDtoNull>()
                && Itens.Selecionado.Dto.Efetivacao.IsNot<ValePresenteEfetivacaoDtoNull>()
                && !SelecionarVisivel;
        }
        private async Task Cancelar()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Deseja cancelar o vale presente selecionado?") == MessageBoxResult.Yes)
                {
                    string motivo = string.Empty;

                    // A reason is mandatory: if the input dialog is not confirmed with OK or the
                    // text is left empty, nothing is sent.
                    if ((DialogoFactory.MostrarDialogoEntradaString(ref motivo, "Motivo", "Informe o motivo do cancelamento", null, false, false, true, null, false, true) == MessageBoxResult.OK) && !string.IsNullOrEmpty(motivo))
                    {
                        // The DTO is taken into a local before the await, so the lambda sends this
                        // item's Id even if the selection changes while the call runs.
                        var dto = Itens.Selecionado.Dto;

                        var dtoAtualizado = await _service.Canal(service => service.Cancelar(motivo, dto.Id));

                        // Replaces the entry with the version the server returned, so the list and
                        // the guards reflect the server's state.
                        Itens.Atualizar(dtoAtualizado);
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialogs, the service call or the list update are reported here
                // instead of escaping the async command.
                HelperException.ShowLastException(ex);
            }
        }
        /// <summary>
        /// Printing needs an active, valid selection that is effected and whose Cancelamento,
        /// Movimentacao and Quitacao are the null types.
        /// </summary>
        public bool PodeImprimir()
        {
            if (Itens == null)
                return false;

            return Itens.SelecionadoValido
                && Itens.Selecionado.Ativo
                && Itens.Selecionado.Dto.Cancelamento.IsExactlyObject<ValePresenteCancelamentoDtoNull>()
                && Itens.Selecionado.Dto.Movimentacao.IsExactlyObject<ValePresenteMovimentacaoDtoNull>()
                && Itens.Selecionado.Dto.Quitacao.Is<ValePresenteQuitacaoDtoNull>()
                && Itens.Selecionado.Dto.Efetivacao.IsNot<ValePresenteEfetivacaoDtoNull>() 
                && !SelecionarVisivel;
        }

        public void Imprimir()
        {
            // Prints the selected DTO as it is currently held in the list, without calling the
            // server.
            Imprimir(Itens.Selecionado.Dto);
        }
        /// <summary>
        /// Effecting is only for a pending voucher: an active, valid selection whose Efetivacao,
        /// Movimentacao, Quitacao and Cancelamento are all exactly their null types. Once effected,
        /// the voucher becomes eligible for printing and cancelling instead.
        /// </summary>
        private bool PodeEfetivar()
        {
            if (Itens == null)
                return false;

            return Itens.SelecionadoValido 
                && Itens.Selecionado.Ativo
                && Itens.Selecionado.Dto.Efetivacao.IsExactlyObject<ValePresenteEfetivacaoDtoNull>()
                && Itens.Selecionado.Dto.Movimentacao.IsExactlyObject<ValePresenteMovimentacaoDtoNull>()
                && Itens.Selecionado.Dto.Quitacao.IsExactlyObject<ValePresenteQuitacaoDtoNull>()
                && Itens.Selecionado.Dto.Cancelamento.IsExactlyObject<ValePresenteCancelamentoDtoNull>()
                && !SelecionarVisivel;
        }
        private async Task Efetivar()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Efetivar o vale presente selecionado?") == MessageBoxResult.Yes)
                {
                    // Passes the Efetivar(IValePresenteModuleService) overload as the call to run
                    // over the channel, and it reads the selection's Id when invoked.
                    var dtoAtualizado = await _service.Canal(this.Efetivar);
                    
                    Itens.Atualizar(dtoAtualizado);
                    
                    // The printout uses the DTO returned by the server, not the copy held before
                    // the call.
                    if (DialogoFactory.MostrarDialogoSimNao("Deseja imprimir?") == MessageBoxResult.Yes)                    
                        Imprimir(dtoAtualizado);                    
                }                    
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        private Task<ValePresenteDto> Efetivar(IValePresenteModuleService service)
        {
            return service.Efetivar(Itens.Selecionado.Dto.Id);      
        }
        #endregion Constructors

        #region Methods

        private void Imprimir(ValePresenteDto dtoAtualizado)
        {
            try
            {
                // Key 0 is the A4 sheet and key 1 the 80 mm non-fiscal format, and the switch
                // below dispatches on the key of the chosen pair.
                var formatoImpressao = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, "Folha A4"), new KeyValuePair<int, string>(1, "Não fiscal 80mm") };
                var formatoSelecionado = DialogoFactory.MostrarDialogoComboBox("Formato de impressão", "Imprimir", formatoImpressao, "Value", true);
                // Example: choosing "Não fiscal 80mm" gives key 1, so a Comprovante40Colunas is
                // sent to the non-fiscal printer service, and any key other than 0 or 1 prints
                // nothing.
                switch (formatoSelecionado.Key)
                {
                    case 0:
                        var report = new Comprovante(dtoAtualizado);
                        // The processed A4 report is shown in a print preview dialog instead of
                        // going straight to a printer.
                        report.Processar().ShowPreviewDialog();
                        break;
                    case 1:
                        var report40Colunas = new Comprovante40Colunas(dtoAtualizado);
                        _impressoraNaoFiscalService.Imprimir(report40Colunas);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Printing errors stop here, so after effecting, a failed print leaves the updated
                // entry already applied to the list.
                HelperException.ShowLastException(ex);
            }
        }
        
        /// <summary>
        /// Editing follows the same state rule as effecting, so only a pending voucher can be
        /// changed. base.PodeEditar() runs first and &amp;&amp; short-circuits, so the selection's
        /// DTO is read only after the base check passes.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() 
                && Itens.Selecionado.Dto.Efetivacao.IsExactlyObject<ValePresenteEfetivacaoDtoNull>() 
                && Itens.Selecionado.Dto.Cancelamento.IsExactlyObject<ValePresenteCancelamentoDtoNull>()
                && Itens.Selecionado.Dto.Movimentacao.IsExactlyObject<ValePresenteMovimentacaoDtoNull>()
                && Itens.Selecionado.Dto.Quitacao.IsExactlyObject<ValePresenteQuitacaoDtoNull>()
                && !SelecionarVisivel;
        }

        #endregion Methods

        #region Commands                

        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        public ICommand EfetivarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }        
        public ICommand CancelarCommand { get; set; }

        #endregion Commands
    }
}
