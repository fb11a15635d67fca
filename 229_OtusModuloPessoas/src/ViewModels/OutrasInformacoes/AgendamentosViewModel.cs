/*
 * Shows the scheduled appointments of one person for the date range held by the base class, and
 * offers a command that hands the person to an agenda navigation callback. The base class holds
 * the person as Model, the service and the DataInicial/DataFinal range. This class supplies the
 * query through ExecutarPesquisa and builds a portrait report from the loaded Itens.
 * AdicionarCommand is enabled only while the current user holds the add permission for
 * appointments.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class AgendamentosViewModel : OutrasInformacoesViewModelBase<AgendamentoDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        #region Atributos

        /// <summary>
        /// Callback supplied by the creator of this view model; it receives the current person when
        /// AdicionarCommand runs, so the navigation itself happens outside this class.
        /// </summary>
        private readonly Action<PessoaDto> _navegarAgenda;

        #endregion

        #region Construtores

        public AgendamentosViewModel(PessoaDto dto, IWService service, Action<PessoaDto> navegarAgenda)
            : base(dto, service)
        {
            _navegarAgenda = navegarAgenda;
            // PodeNavegarAgendamento is the CanExecute delegate, so the command is disabled when
            // the add permission for appointments is missing.
            AdicionarCommand = new DelegateCommand(NavegarAgendamento, PodeNavegarAgendamento);
        }

        #endregion

        #region Métodos

        private void NavegarAgendamento()
        {
            _navegarAgenda.Invoke(Model);
        }

        private bool PodeNavegarAgendamento()
        {
            return DadosSistema.VerificarPermissao<Agendamento, Adicionar>();
        }
        protected override Task<IEnumerable<AgendamentoDto>> ExecutarPesquisa()
        {
            return Service.Canal<IAgendamentoModuleService, Task<IEnumerable<AgendamentoDto>>>(service =>
            {
                // Filters by the base class date range and the person's Id; the channel's Task is
                // returned as is rather than awaited here.
                return service.PesquisarPorPessoa(DataInicial, DataFinal, Model.Id);
            });
        }

        #endregion

        #region Propriedades

        public ICommand AdicionarCommand { get; set; }
        public string Titulo { get { return "Agendamentos"; } }

        public string SubTitulo { get { return "Contatos/compromissos"; } }

        public string TituloRelatorio { get { return $"{SubTitulo} - {Model.ToText}"; } }

        #endregion
        #region Métodos Relatorios

        public async Task<XtraReport> ObterRelatorio()
        {
            // Builds the report on a thread-pool task from whatever Itens the last search loaded,
            // so report construction does not run on the caller's thread.
            return await Task.Factory.StartNew(() =>
            {
                return Reports.Agendamentos.Criar()
                    .ComDtos(Itens).Build();
            });
        }
        #endregion

        public bool Retrato { get { return true; } }
    }
}
