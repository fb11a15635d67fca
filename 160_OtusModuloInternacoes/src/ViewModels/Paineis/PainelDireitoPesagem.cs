/*
 * Lets the user add one weight entry to a hospitalization record from a right-hand panel.
 * Preencher loads the record and resets the form. F7Command runs Gravar only for a positive
 * weight: Gravar first asks the animal service whether the pet is being edited elsewhere and stops
 * if so. Otherwise it reloads the record, appends the new weighing to its current list, saves it,
 * steps back and hands the saved record to the left hospitalization panel. FecharCommand leaves
 * without saving but still pushes the held record to the left panel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoPesagem : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        public PainelDireitoPesagem(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Adicionar pesagem";
            // AsyncCommand consults PodeGravar for F7, so a weight of 0 (the value set by
            // Preencher) or a negative weight keeps saving disabled.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        private bool PodeGravar()
        {
            return Peso > 0;
        }

        private async Task Gravar()
        {
            try
            {
                // The animal is fetched by the record's AnimalReferencia only to read its Edicao
                // flag.
                var animal = await _service.Canal<IAnimalModuleService, Task<AnimalDto>>(service =>
                {
                    return service.ObterAnimal(Internacao.AnimalReferencia);
                });

                // While the pet is flagged as in edition, a notice is shown and Gravar returns
                // before any write, leaving this panel open and the form intact.
                if (animal.Edicao)
                {
                    DialogoFactory.MostrarDialogoConfirma("Pet em edição no módulo de cadastros!", false, HorizontalAlignment.Center);
                    return;
                }

                // The weighing takes the form's date, weight and note plus the logged-in user's
                // name, turned into an empty string when missing.
                var pesagem = new PesagemDto
                {
                    DataPesagem = DataPesagem,
                    Peso = Peso,
                    Observacao = Observacao,
                    Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty()
                };

                var pesagens = new List<PesagemDto>();

                // The record is reloaded through AtualizarDtoAsync so the weighing is appended to
                // the service's current list rather than to the copy taken at Preencher; the
                // result replaces Internacao.
                var internacao = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service =>
                {
                    return service.AtualizarDtoAsync(Internacao);
                });

                Internacao = internacao;
                
                // If Pesagens is null on the reloaded record, AddRange throws and the catch below
                // reports it before anything is saved.
                pesagens.AddRange(Internacao.Pesagens);
                pesagens.Add(pesagem);

                Internacao.Pesagens = pesagens;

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
                // A failure in any of the three service calls is shown to the user instead of
                // propagating.
                HelperException.ShowLastException(exception);
            }
        }

        public void FecharMethod()
        {
            // Closing refreshes the left panel with Internacao, which is the reloaded record if an
            // earlier save got past its reload step.
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            // The weighing date defaults to the death date when set; DateTime.MinValue counts as
            // unset and gives the current time. Obito must not be null here.
            DataPesagem = internacaoDto.Obito.DataHora == DateTime.MinValue ? DateTime.Now : internacaoDto.Obito.DataHora;
            Peso = 0;
            Observacao = string.Empty;
        }

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }

        public DateTime DataPesagem
        {
            get { return GetProperty(() => DataPesagem); }
            set { SetProperty(() => DataPesagem, value); }
        }

        public decimal Peso
        {
            get { return GetProperty(() => Peso); }
            set { SetProperty(() => Peso, value); }
        }
        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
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
