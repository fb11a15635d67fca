/*
 * Drives the PBM transaction screen. PesquisarCommand fetches the transactions for the chosen date
 * range and PBM type through the service channel and loads them into the form's view model.
 * GerarParcelaCommand builds a receivable from the selected rows and navigates to the receivable
 * entry view with it. The form is created on the first parameter callback, and later callbacks
 * clear the rows when a RecebimentoDto parameter arrives. Both commands read the form through
 * Formulario, so they depend on that callback having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class TransacaoPbmFichaViewModel : FichaBase<TransacaoPbmDto, TransacaoPbmViewModel>
    {
        private readonly IWService _service;

        public TransacaoPbmFichaViewModel(IWService service) : base("Transações PBM")
        {
            _service = service;
            PesquisarCommand = new AsyncCommand<TransacaoPbmViewModel>(Pesquisar, PodePesquisar);
            GerarParcelaCommand = new AsyncCommand(GerarParcela, PodeGerarParcela);
        }
        private async Task Pesquisar(TransacaoPbmViewModel arg)
        {
            try
            {
                // Reads the selected PBM type, so TiposPbm must already be filled by
                // ProjectedAsViewModel. Service errors and a missing selection are both caught
                // below.
                var itens = await _service.Canal<ITransacaoPbmModuleService, Task<IEnumerable<TransacaoPbmDto>>>(
                    x => x.Pesquisar(arg.DataInicial, arg.DataFinal, arg.TiposPbm.ItemSelecionado.Value));
              
                // Adicionar clears the previous rows before adding these, so each search replaces
                // the results rather than appending to them.
                arg.Adicionar(itens);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        private bool PodePesquisar(TransacaoPbmViewModel arg)
        {
            // Searching is enabled only when the dates are in order. A range from day 1 to day 31
            // passes, and the same dates reversed disable the command.
            return arg.IsNotNull() && arg.DataInicial <= arg.DataFinal;
        }

        private async Task GerarParcela()
        {
            try
            {
              await  NavegarRecebimentoFichaAdicionarView();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private async Task NavegarRecebimentoFichaAdicionarView()
        {
            var recebimento = await _service.Canal<IRecebimentoModuleService, Task<RecebimentoDto>>(x => x.ObterDtoAsync());
            // The description ends with the string key of the PBM type currently chosen on the
            // form.
            recebimento.Descricao = $"Convênio PBM {Formulario.To<TransacaoPbmFormulario>().ViewModel.TiposPbm.ItemSelecionado.Key}";
            recebimento.Ativo = true;
            // The due date is always 30 days after the current day.
            recebimento.DataVencimento = DateTime.Today.AddDays(30);
            // The document number is today's date as day, month and two-digit year with no
            // separators, six characters.
            recebimento.Documento = DateTime.Now.Date.ToString("ddMMyy");
            recebimento.Ordem = 1;
            // The amount equals Total, the sum of ValorRepasse over the selected rows only.
            recebimento.Valor = Formulario.To<TransacaoPbmFormulario>().ViewModel.Total;
            // The Ids of the selected rows are carried so the receivable records which
            // transactions it covers.
            recebimento.TransacaoPbmReferencias = Formulario.To<TransacaoPbmFormulario>()
          .ViewModel.Itens.Itens.Where(x => x.Selecionado).Select(y => y.Dto.Id).ToListEmptyWhenNull();

            // The receivable is handed over under the key RecebimentoDtoFarmacia, and the
            // navigation callback does nothing.
            Navegar("RecebimentoFichaAdicionarView", (r) => { },
                new NavigationParameters
                {
                    {"RecebimentoDtoFarmacia", recebimento}
                });
        }

        private bool PodeGerarParcela()
        {
            if (Formulario.IsNotNull())
            {
                // Enabled only while at least one row is selected, and false until the form
                // exists.
                return Formulario.To<TransacaoPbmFormulario>().ViewModel.Itens.Itens.Any(x => x.Selecionado); 
            }
            return false;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // The first call has no form yet and creates one over an empty DTO. Later calls
                // run the base handling and clear the rows when a RecebimentoDto parameter is
                // present.
                if (!Formulario.IsNull())
                {
                    base.OnParametroInformado(sender, navigationParameters);
                    if (navigationParameters["RecebimentoDto"].IsNotNull())
                    {
                        Formulario.To<TransacaoPbmFormulario>().ViewModel.Limpar();
                    }
                }
                else
                {
                    Formulario = new TransacaoPbmFormulario(new TransacaoPbmDto());
                }
                DisableConfirmOnClose();
            }
            catch (Exception e)
            {
                // Any failure shows the message and the inner message, if there is one, and then
                // closes the view.
                DialogoFactory.MostrarDialogoConfirma(e.Message + Environment.NewLine + e.InnerException?.Message);
                FecharView();
            }
        }
        public ICommand PesquisarCommand { get; set; }
        public ICommand GerarParcelaCommand { get; set; }
    }
}
