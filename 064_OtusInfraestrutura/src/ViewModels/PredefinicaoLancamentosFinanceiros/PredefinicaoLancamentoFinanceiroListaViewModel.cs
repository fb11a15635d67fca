/*
 * List view model for financial entry predefinitions, built on ListaSelecaoReferencia. It passes
 * the base the session, the service, the active and inactive providers, and the names of the add
 * and update views. When a navigation parameter arrives it runs the search at once, and editing is
 * allowed only while a valid item is selected.
 */
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.ViewModels.Pesquisa;
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroListaViewModel :
        ListaSelecaoReferencia<PredefinicaoLancamentoFinanceiroDto, PredefinicaoLancamentoFinanceiroViewModel,
            IPredefinicaoLancamentoFinanceiroModuleService, PredefinicaoLancamentoFinanceiro>
    {
        public PredefinicaoLancamentoFinanceiroListaViewModel(
            IWService service,
            ISessao sessao,
            IEntityAtivos<PredefinicaoLancamentoFinanceiroDto, IPredefinicaoLancamentoFinanceiroModuleService> ativos,
            IEntityInativos<PredefinicaoLancamentoFinanceiroDto, IPredefinicaoLancamentoFinanceiroModuleService> inativos) : base(
            sessao,
            typeof(PredefinicaoLancamentoFinanceiroFichaAdicionarView).Name,
            typeof(PredefinicaoLancamentoFinanceiroFichaAtualizarView).Name,
            service,
            ativos,
            inativos)
        {
        }

        /// <summary>
        /// The base handling runs first, so the parameter is applied before the search command
        /// executes. The command is executed with 1 as its argument.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        /// <summary>
        /// Returns false instead of throwing while Itens is still null.
        /// </summary>
        public override bool PodeEditar()
        {
            return Itens != null && Itens.SelecionadoValido;
        }
    }
}
