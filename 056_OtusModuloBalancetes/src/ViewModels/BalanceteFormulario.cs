/*
 * Form holding two balance tabs, one for the plan of accounts and one for cost centers. Each tab
 * is a BalanceteViewModel wrapped in a BalanceteAbaViewModel. Both tabs share the session and the
 * same account lookup. They differ only in which IBalanceteModuleService operation the service
 * channel calls and in their title.
 */
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using System.Collections.Generic;

namespace Otus.Modulo.Balancetes.ViewModels
{
    public class BalanceteFormulario : Formulario
    {
        private readonly ISessao _sessao;
        private readonly IWService _service;

        public BalanceteFormulario(ISessao sessao, IWService service)
        {
            // Both fields must be assigned before CriarAbas. Each BalanceteViewModel constructor
            // immediately calls the account lookup, which reads _service.
            _sessao = sessao;
            _service = service;

            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(CriarAbaPlanoConta(), CriarAbaCentroCusto());
        }

        private IAbaViewModelBase CriarAbaPlanoConta()
        {
            // ObterRelatorio matches the title passed here to choose which breakdown to offer, so
            // renaming it changes that prompt.
            return new BalanceteAbaViewModel(new BalanceteViewModel(_sessao,
                parametro => _service.Canal<IBalanceteModuleService, BalanceteDto>(x => x.ObterBalancetePlanoContas(parametro)),
                () => _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(x => x.ObterContas()), "Plano de Contas"));
        }

        private IAbaViewModelBase CriarAbaCentroCusto()
        {
            return new BalanceteAbaViewModel(new BalanceteViewModel(_sessao,
                parametro => _service.Canal<IBalanceteModuleService, BalanceteDto>(x => x.ObterBalanceteCentroCustos(parametro)),
                () => _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(x => x.ObterContas()), "Centro de Custos"));
        }
    }
}
