/*
 * Shows the medication execution schedule of one hospitalization in the right panel and saves
 * edits back to the service. Preencher flattens the executions of every medical prescription into
 * one list sorted by date and time. Gravar, bound to F7, regroups the edited items per
 * prescription by Controle, sends the whole hospitalization to IInternacaoModuleService, closes
 * the panel and hands the returned record to the left panel; closing without saving hands over the
 * in-memory Internacao instead.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoMapaExecucao : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Flat, date-sorted list of the executions of all prescriptions; Preencher rebuilds it and
        /// Gravar reads it back.
        /// </summary>
        public Lista<ExecucaoItemViewModel> Execucoes { get; set; } = new Lista<ExecucaoItemViewModel>();

        public PainelDireitoMapaExecucao(IWService service, Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Mapa de execução";
            F7Command = new AsyncCommand(Gravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        private async Task Gravar()
        {
            try
            {
                // Each prescription's executions are replaced by the list items whose Controle
                // equals the prescription's, so every item returns to the prescription it came
                // from; a prescription with no matching item ends with an empty sequence.
                foreach (var prescricaoMedica in Internacao.PrescricoesMedicas)                
                    prescricaoMedica.Execucoes = Execucoes.Itens.Where(x => x.ExecucaoDto.Controle.Equals(prescricaoMedica.Controle)).Select(x => x.ObterDto());                
                var result = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(
                    service => service.AtualizarAsync(Internacao));
                // Closing and refreshing the left panel happen only after the service call
                // returns; on an exception the catch shows it and the panel stays open.
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(result);

            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }


        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            Execucoes.Limpar();
            Execucoes.AdicionarSemPosicionar(Internacao.PrescricoesMedicas.SelectMany(x =>
                x.Execucoes.Select(y => new ExecucaoItemViewModel(y))));
            Execucoes.Ordenar(x => x.ExecucaoDto.DataHora);

            // First pending execution in date order, or null when every execution is done or the
            // list is empty.
            var primeiroNaoRealizado = Execucoes.Itens.FirstOrDefault(x => !x.ExecucaoDto.Realizado);

            DormirAsync(1000, o =>
            {
                if (primeiroNaoRealizado.IsNotNull())
                {
                    // Toggled rather than set to true so the value always changes and a change
                    // notification fires on every fill; this runs after a one-second delay.
                    primeiroNaoRealizado.FocoNoRealizado = !primeiroNaoRealizado.FocoNoRealizado;
                }
            });

        }

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }


        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }
        
        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }
    }
}
