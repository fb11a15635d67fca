/*
 * Drives the subsidy screen. Searching asks the remote Farmácia Popular service for authorizations
 * received in the form's date range and loads them into the form's view model. Generating an
 * installment fetches a new receivable dto, fills it from the selected rows and navigates to the
 * receivable screen with it. Both commands read MinisterioSaudeFormulario through Formulario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.LivroCaixas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Nls;
using Otus.Infraestrutura.Mvvm.Helper;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class MinisterioSaudeFichaViewModel : FichaBase<MinisterioSaude, MinisterioSaudeViewModel>
    {
        readonly IWService _service;
        public MinisterioSaudeFichaViewModel(IWService service) : base(string.Empty)
        {
            _service = service;
            PesquisarCommand = new AsyncCommand<MinisterioSaudeViewModel>(Pesquisar, PodePesquisar);
            GerarParcelaCommand = new AsyncCommand(GerarParcela, PodeGerarParcela);
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // When navigation arrives with a RecebimentoDto parameter, the loaded results are
            // cleared, so the rows used for the previous installment are no longer shown.
            if (navigationParameters["RecebimentoDto"].IsNotNull())
                Formulario.To<MinisterioSaudeFormulario>().ViewModel.Limpar();
            DisableConfirmOnClose();
        }
        async Task Pesquisar(MinisterioSaudeViewModel arg)
        {
            try
            {
                // Any earlier rows are replaced, because Adicionar clears the list before adding
                // the new results.
                var dados = await _service.Canal<IFarmaciaPopularModuleService, Task<IEnumerable<MinisterioSaudeDto>>>(x => x.PesquisarAutorizacoesRecebidas(arg.DataInicial, arg.DataFinal));
                arg.Adicionar(dados);
            }
            catch (Exception exception)
            {
                // Failures are shown to the user and not rethrown, so the list keeps its previous
                // contents.
                exception.ShowLastException();
            }
        }
        bool PodePesquisar(MinisterioSaudeViewModel arg)
        {
            // The search is enabled only with a view model and a start date not after the end
            // date; equal dates are allowed.
            return arg.IsNotNull() && arg.DataInicial <= arg.DataFinal;
        }
        public ICommand PesquisarCommand { get; set; }
        async Task GerarParcela()
        {
            try
            {
                await NavegarRecebimentoFichaAdicionarView();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }
        private async Task NavegarRecebimentoFichaAdicionarView()
        {
            var dto = await _service.Canal<IRecebimentoModuleService, Task<RecebimentoDto>>(x => x.ObterDtoAsync());
            dto.Descricao = "Convênio Ministério da Saúde";
            dto.Ativo = true;
            // Due date is today plus 30 days, counted from midnight.
            dto.DataVencimento = DateTime.Today.AddDays(30);
            // Day, month and two-digit year with no separators: day 7 of month 9 in a year ending
            // 25 gives 070925.
            dto.Documento = DateTime.Now.Date.ToString("ddMMyy");
            dto.Ordem = 1;
            // The value is the form's Total, which counts only the selected rows.
            dto.Valor = Formulario.To<MinisterioSaudeFormulario>().ViewModel.Total;
            // Only the selected rows' references are attached, matching the rows summed into
            // Valor.
            dto.FarmaciaPopularReferencias = Formulario.To<MinisterioSaudeFormulario>().ViewModel.Itens.Itens.Where(x => x.Selecionado).Select(y => y.Dto.FarmaciaPopularReferencia).ToListEmptyWhenNull();
            // The filled dto goes to the receivable screen under the key RecebimentoDtoFarmacia;
            // the navigation callback does nothing.
            Navegar("RecebimentoFichaAdicionarView", r => { }, new NavigationParameters { { "RecebimentoDtoFarmacia", dto } });
        }
        public ICommand GerarParcelaCommand { get; set; }
        private bool PodeGerarParcela()
        {
            // Requires a form and at least one selected row, which keeps Valor and the reference
            // list from being built from nothing.
            return Formulario.IsNotNull() && Formulario.To<MinisterioSaudeFormulario>().ViewModel.Itens.Itens.Any(x => x.Selecionado);
        }
    }
}
