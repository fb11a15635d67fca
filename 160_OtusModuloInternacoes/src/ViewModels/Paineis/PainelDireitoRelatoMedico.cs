/*
 * View model for a right-hand panel that records a new medical report (date and time, summary,
 * description) against an admission. Preencher must run first: it sets Internacao and resets the
 * fields the view edits. F7Command saves the report. It fetches the admission again from the
 * service, appends the report to its report list and sends the whole admission back. It then
 * returns the right-hand selector to its previous panel and hands the saved admission to
 * PainelEsquerdoInternacao so its list item is replaced. Closing instead hands back whatever
 * Internacao currently holds.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoRelatoMedico : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelDireitoRelatoMedico(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Adicionar relato médico";
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }
        /// <summary>
        /// Enables saving only when Resumo is non-null and non-empty; a summary of only spaces
        /// still passes.
        /// </summary>
        private bool PodeGravar()
        {
            return !string.IsNullOrEmpty(Resumo);
        }
        /// <summary>
        /// Any exception from the service calls or list building is shown through HelperException,
        /// and the panel stays open with its fields intact.
        /// </summary>
        private async Task Gravar()
        {
            try
            {
                var relatoMedico = new RelatoMedicoDto
                {
                    DataHora = DataHora,
                    Resumo = Resumo,
                    Descricao = Descricao,
                    Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty()
                };

                // A new list replaces RelatosMedicos rather than adding to the existing
                // collection; if the fetched admission has null RelatosMedicos, AddRange throws
                // and the catch reports it.
                var relatosMedicos = new System.Collections.Generic.List<RelatoMedicoDto>();

                // The report is appended to the service's current copy rather than the one given
                // to Preencher. Internacao is overwritten here, so a later failure leaves it
                // holding the fetched copy.
                var internacao = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));
                Internacao = internacao;
                relatosMedicos.AddRange(Internacao.RelatosMedicos);
                relatosMedicos.Add(relatoMedico);
                Internacao.RelatosMedicos = relatosMedicos;
                var internacaoAtualizada = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(Internacao));
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(internacaoAtualizada);

            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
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
            // A default Obito date, DateTime.MinValue, is replaced by the current time; any other
            // stored date is kept. A null Obito throws here.
            DataHora = internacaoDto.Obito.DataHora == DateTime.MinValue ? DateTime.Now : internacaoDto.Obito.DataHora;
            Resumo = string.Empty;
            Descricao = string.Empty;
        }

        public InternacaoDto Internacao 
        {
            get => GetProperty(() => Internacao);
            set => SetProperty(() => Internacao, value);
        }
        public DateTime DataHora
        {
            get => GetProperty(() => DataHora);
            set => SetProperty(() => DataHora, value);
        }

        public string Resumo
        {
            get => GetProperty(() => Resumo);
            set => SetProperty(() => Resumo, value);
        }
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }

        public ICommand F7Command { get; set; }

        public ICommand FecharCommand { get; set; }

        #region Properties

        public string Titulo
        {
            get => GetProperty(() => Titulo);
            set => SetProperty(() => Titulo, value);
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
        #endregion
    }
}
