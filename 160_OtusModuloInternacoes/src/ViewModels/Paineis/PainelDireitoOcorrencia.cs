/*
 * Lets the user add one occurrence entry to a hospitalization record from a right-hand panel.
 * Preencher loads the record and resets the form. F7Command runs Gravar only while a summary is
 * present: Gravar reloads the record from the service, appends the new entry to its current
 * occurrence list, saves it, steps back and hands the saved record to the left hospitalization
 * panel. FecharCommand leaves without saving but still pushes the held record to the left panel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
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
    public class PainelDireitoOcorrencia : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelDireitoOcorrencia(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Adicionar ocorrência";
            // AsyncCommand consults PodeGravar for F7, so saving stays disabled while Resumo is
            // null or empty, as it is right after Preencher.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        private bool PodeGravar()
        {
            return !string.IsNullOrEmpty(Resumo);
        }

        private async Task Gravar()
        {
            try
            {
                // The entry takes the form's date, summary and description plus the logged-in
                // user's name, turned into an empty string when missing.
                var ocorrencia = new OcorrenciaDto
                {
                    DataHora = DataHora,
                    Resumo = Resumo,
                    Descricao = Descricao,
                    Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty()
                };

                var ocorrencias = new List<OcorrenciaDto>();

                // The record is reloaded through AtualizarDtoAsync before appending, so the entry
                // is added to the service's current list rather than to the copy taken at
                // Preencher; the result replaces Internacao.
                var internacao = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service =>
                {
                    return service.AtualizarDtoAsync(Internacao);
                });

                Internacao = internacao;

                // A new list is built from the existing entries plus the new one; a null
                // Ocorrencias on the reloaded record makes AddRange throw, and the catch below
                // reports it before anything is saved.
                ocorrencias.AddRange(Internacao.Ocorrencias);
                ocorrencias.Add(ocorrencia);

                Internacao.Ocorrencias = ocorrencias;

                // The left panel receives the record returned by AtualizarAsync, not the local
                // Internacao.
                var internacaoAtualizada = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service =>
                {
                    return service.AtualizarAsync(Internacao);
                });

                var internacaoAgendamento = internacaoAtualizada;
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(internacaoAgendamento);
            }
            catch (Exception exception)
            {
                // A failure in either service call is shown to the user instead of propagating,
                // and the panel stays open.
                HelperException.ShowLastException(exception);
            }
        }

        public void FecharMethod()
        {
            // Closing still refreshes the left panel with Internacao, which is the reloaded record
            // if an earlier save got past its first call.
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            // The date starts at the death date when one is set; DateTime.MinValue counts as unset
            // and gives the current time. Obito must not be null here.
            DataHora = internacaoDto.Obito.DataHora == DateTime.MinValue ? DateTime.Now : internacaoDto.Obito.DataHora;
            Resumo = string.Empty;
            Descricao = string.Empty;
        }

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }

        public DateTime DataHora
        {
            get { return GetProperty(() => DataHora); }
            set { SetProperty(() => DataHora, value); }
        }

        public string Resumo
        {
            get { return GetProperty(() => Resumo); }
            set { SetProperty(() => Resumo, value); }
        }
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public bool PodeVoltar()
        {
            // Navigating back from this panel is always allowed.
            return true;
        }
        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }
    }
}
