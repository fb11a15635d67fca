/*
 * Shows a person's cashback ledger and lets the user reload it, add a manual credit, zero the
 * balance or print a receipt. The view model holds no data access of its own: loading, zeroing and
 * adding go through three delegates supplied by the constructor, each keyed or filled with the
 * person's Id. ProjectedAsViewModel loads the entries on a worker thread and pushes Itens and
 * TotalCredito back through ThreadPrincipal. TotalCredito then drives whether printing and zeroing
 * are enabled. The donation flag is read from the DTO on load and written back in AtualizarDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Modulo.Pessoas.Reports;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Cashback
{
    public class CashbackViewModel : ViewModelDtoBase<PessoaDto>
    {
        /// <summary>
        /// Returns every credit and debit entry for the given person Id; TotalCredito is their sum.
        /// </summary>
        private readonly Func<string, IEnumerable<ItemCreditoDebitoCashbackDto>> _obterItensCreditoDebitoCliente;
        private readonly Func<string, Task> _zerarCreditoCliente;
        private readonly Func<ItemCreditoDebitoCashbackDto, Task> _adicionarCreditoCliente;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// The commands are created here, so the delegates must be ready before the view binds to
        /// them.
        /// </summary>
        public CashbackViewModel(PessoaDto dto, Func<string, IEnumerable<ItemCreditoDebitoCashbackDto>> obterItensCreditoDebitoCliente, Func<string, Task> zerarCreditoCliente, Func<ItemCreditoDebitoCashbackDto, Task> adicionarCreditoCliente, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(dto)
        {
            _obterItensCreditoDebitoCliente = obterItensCreditoDebitoCliente;
            _zerarCreditoCliente = zerarCreditoCliente;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _adicionarCreditoCliente = adicionarCreditoCliente;
            ZerarCommand = new AsyncCommand(Zerar, PodeZerar);
            AdicionarCommand = new AsyncCommand(Adicionar, PodeAdicionar);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
        }

        private void Imprimir()
        {
            try
            {
                var itensImpressao = new List<KeyValuePair<int, string>>()
                {
                    new KeyValuePair<int, string>(0, "Folha A4"),
                    new KeyValuePair<int, string>(1, "Não fiscal 80mm")
                };
                // Keys 0 and 1 select the A4 preview or the 80mm non-fiscal printer. Any other key
                // falls through the switch and prints nothing.
                var itemEscolhido = DialogoFactory.MostrarDialogoComboBox("Formato de impressão", "Imprimir", itensImpressao, "Value", true);

                switch (itemEscolhido.Key)
                {
                    case 0:
                        var comprovanteCashbackA4 = new ComprovanteCashback(TotalCredito, Dto.NomeDocumentoToText);
                        comprovanteCashbackA4.Processar().ShowPreviewDialog();
                        break;
                    case 1:
                        var comprovanteCashback40Colunas = new ComprovanteCashback40Colunas(TotalCredito, Dto.NomeDocumentoToText);
                        _impressoraNaoFiscalService.Imprimir(comprovanteCashback40Colunas);
                        break;
                }

            }
            catch (Exception ex)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        private bool PodeImprimir()
        {
           
            // Strictly positive, so a zero or negative balance cannot be printed.
            return TotalCredito > 0;
        }

        private bool PodeAdicionar()
        {
            return DadosSistema.VerificarPermissao<Pessoa, PermitirAdicionarCashbackManual>();
        }

        private async Task Adicionar()
        {
            decimal valor = 0;
            // Both the value dialog and the reason dialog must return OK. Cancelling either one
            // returns before anything is sent.
            if (DialogoFactory.MostrarDialogoEntradaDecimal(ref valor, "Valor", "Informe o valor do cashback que deseja adicionar") != System.Windows.MessageBoxResult.OK)
                return;
            string observacao = string.Empty;
            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe o motivo da inclusão manual do cashback", null, false, false, false, null, false, true) != System.Windows.MessageBoxResult.OK)
                return;

            try
            {
                var credito = new ItemCreditoDebitoCashbackDto()
                {
                    Manual = true,
                    Valor = valor,
                    Origem = "Inclusão manual",
                    PessoaReferencia = Dto.Id,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao)
                };

                // After the add delegate finishes, the whole ledger is reloaded, so Itens and
                // TotalCredito include the new entry. If the delegate throws, the reload is
                // skipped and the error is shown.
                await _adicionarCreditoCliente(credito);
                ProjectedAsViewModel();
            }
            catch (Exception ex)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }

        private bool PodeZerar()
        {
            // Uses != 0 where PodeImprimir uses > 0. A total of -5, for example, can be zeroed but
            // not printed.
            return TotalCredito != 0 && DadosSistema.VerificarPermissao<Pessoa, PermitirZerarTotalCashback>();
        }

        private Task Zerar()
        {
            Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
            // The continuation runs whatever the outcome and passes task.Exception to
            // ShowLastException. Nothing here reloads the ledger after zeroing.
            return _zerarCreditoCliente(Dto.Id).ContinueWith(task => MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(task.Exception));
        }

        public Lista<ItemCreditoDebitoCashbackDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public decimal TotalCredito
        {
            get { return GetProperty(() => TotalCredito); }
            set { SetProperty(() => TotalCredito, value); }
        }

        public bool PodeReceberDoacaoCashback
        {
            get { return GetProperty(() => PodeReceberDoacaoCashback); }
            set { SetProperty(() => PodeReceberDoacaoCashback, value); }
        }

        public override void ProjectedAsViewModel()
        {
           
            // The loader shown here is hidden in the finally block on the main thread, whether the
            // fetch succeeds or fails.
            LoaderProcessoService.MostrarLoader("Processando...");

            new System.Threading.Thread(() =>
            {
                try
                {
                    // The fetch runs on the worker thread so the UI stays responsive. The
                    // assignments below are marshalled to the main thread because they raise bound
                    // property changes.
                    var itens = _obterItensCreditoDebitoCliente(Dto.Id);
                    ThreadPrincipal.Executar(() =>
                    {
                        Itens = new Lista<ItemCreditoDebitoCashbackDto>();
                        // Entries are listed newest Id first. The total sums all entry values, so
                        // credits of 10 and a debit of -3 give 7.
                        Itens.Adicionar(itens.OrderByDescending(x => x.Id));
                        TotalCredito = itens.Sum(item => item.Valor);
                    });

                    PodeReceberDoacaoCashback = base.Dto.PodeReceberDoacaoCashback;
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        /// <summary>
        /// If dto is not a PessoaDto, the method returns without calling the base implementation,
        /// so nothing is written back.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoCliente = dto as PessoaDto;

            if (HelperObject.IsNull(dtoCliente))
                return;

            // The flag is copied before base.AtualizarDto runs.
            dtoCliente.PodeReceberDoacaoCashback = PodeReceberDoacaoCashback;

            base.AtualizarDto(ref dtoCliente);

        }

        public System.Windows.Input.ICommand ZerarCommand { get; set; }

        public System.Windows.Input.ICommand AdicionarCommand { get; set; }

        public System.Windows.Input.ICommand ImprimirCommand { get; set; }

        public override bool Valido
        {
            get
            {
                // The tab never blocks validation of the record.
                return true;
            }
        }

        public override void Dispose()
        {
            // Itens stays null until the first load completes, hence the null-conditional.
            Itens?.Dispose();

            base.Dispose();
        }
    }
}
