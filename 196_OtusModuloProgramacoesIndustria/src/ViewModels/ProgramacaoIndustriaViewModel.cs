/*
 * Backs the editing of an industrial production schedule: it holds the schedule DTO's description,
 * start, interval, sequential flag and order items, and recomputes the end time whenever the
 * start, interval, mode or item list changes. Calcular totals the item times through TempoTotal,
 * adds interruptions from the interruption view model, and hands the sum to CalculoProducao with
 * the DTO's holidays and working days. ProjectedAsViewModel loads the DTO while _projetando is
 * set, so the setters' Calcular calls return early. AtualizarDto writes the edited values back
 * into a DTO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.IndustriasProjection.JornadasTrabalho;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaViewModel : ViewModelDtoBase<ProgramacaoIndustriaDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Only the third constructor assigns this, so with the other two it stays null and
        /// Calcular counts interruptions as zero.
        /// </summary>
        private readonly InterrupcaoViewModel _interrupcaoViewModel;
        /// <summary>
        /// True while ProjectedAsViewModel copies DTO values, so the setters it triggers skip
        /// recalculation; it is cleared in a DormirAsync callback with 200.
        /// </summary>
        private bool _projetando;

        public ProgramacaoIndustriaViewModel()
        {

        }
        public ProgramacaoIndustriaViewModel(ProgramacaoIndustriaDto dto) : base(dto)
        {

        }

        public ProgramacaoIndustriaViewModel(ProgramacaoIndustriaDto dto, InterrupcaoViewModel interrupcaoViewModel) : base(dto)
        {
            _interrupcaoViewModel = interrupcaoViewModel;
            // Only this constructor creates the remove command; the other two leave it null.
            RemoverOrdemProducaoCommand = new DelegateCommand<object>(RemoverOrdemProducao,
                PodeRemoverOrdemProducao);
        }

        private void RemoverOrdemProducao(object obj)
        {
            // The can-execute check admits only item DTOs, so the cast yields an item here, and
            // the end time is recomputed after the removal.
            OrdensProducao.Remover(obj as ItemProgramacaoIndustriaDto);
            Calcular();
        }
        private bool PodeRemoverOrdemProducao(object arg)
        {
            return arg is ItemProgramacaoIndustriaDto;
        }

        #region propriedades

        [Required(ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }
        public DateTime DataHoraInicial
        {
            get { return GetProperty(() => DataHoraInicial); }
            set
            {
                // Unlike the other setters, this one also writes the new start into Dto before
                // recalculating.
                SetProperty(() => DataHoraInicial, value, () =>
                {
                    Dto.DataHoraInicial = DataHoraInicial;
                    Calcular();
                });
            }
        }
        public DateTime DataHoraFinal
        {
            get { return GetProperty(() => DataHoraFinal); }
            set { SetProperty(() => DataHoraFinal, value); }
        }
        /// <summary>
        /// Only the time-of-day part is used, as the gap added between sequential orders.
        /// </summary>
        public DateTime IntervaloOrdens
        {
            get { return GetProperty(() => IntervaloOrdens); }
            set { SetProperty(() => IntervaloOrdens, value, Calcular); }
        }
        public bool Sequencial
        {
            get { return GetProperty(() => Sequencial); }
            set { SetProperty(() => Sequencial, value, Calcular); }
        }
        [Valid]
        public Lista<ItemProgramacaoIndustriaDto> OrdensProducao { get; set; }
        public ISelecaoCommandParameter OrdemProducaoCommandParameter
        {
            get
            {

                // Each selected order whose Id already appears in the list triggers a dialog and
                // is skipped; each new one is added and followed by a recalculation. The validator
                // accepts a selection only if all entries have code 1 or all have code 21, so a
                // mix is rejected, and an empty selection passes because All is true on no items.
                return new SelecaoValidacaoCommandParameter<IEnumerable<OrdemProducaoDto>>(
                    "OrdemProducaoListaView",
                    dtos =>
                    {
                        foreach (var ordemProducaoDto in dtos)
                        {
                            if (OrdensProducao.Existe(x => x.OrdemProducaoReferencia.Equals(ordemProducaoDto.Id)))
                            {
                                DialogoFactory.MostrarDialogoConfirma($"Ordem de produção já foi adicionada.", false, HorizontalAlignment.Center);
                                continue;
                            }

                            OrdensProducao.Adicionar(new ItemProgramacaoIndustriaDto
                            {
                                OrdemProducaoReferencia = ordemProducaoDto.Id,
                                OrdemProducaoDescricao = ordemProducaoDto.ToText,
                                OrdemProducaoTempo = ordemProducaoDto.Tempo,
                                Tempo = ordemProducaoDto.TempoString
                            });
                            Calcular();
                        }
                    },
                    new ValidateParameter<IEnumerable<OrdemProducaoDto>>(
                        dto => dto.All(x => x.Situacao.Codigo == 1) || dto.All(x => x.Situacao.Codigo == 21),
                        "Selecione apenas registros com situação 'Aguardando' ou 'Iniciado'!",
                        HorizontalAlignment.Center));
            }
        }
        /// <summary>
        /// Sequential mode sums every item's time plus the interval after each item except the
        /// last, e.g. 2h, 3h and 1h with a 00:30 interval give 2.5 + 3.5 + 1 = 7h; otherwise orders
        /// run in parallel and the longest item, here 3h, wins. Reading it also sets Duracao as a
        /// side effect.
        /// </summary>
        public TimeSpan TempoTotal
        {
            get
            {
                var tempo = TimeSpan.Zero;

                // A null or empty list returns zero and leaves Duracao unchanged.
                if (HelperObject.IsNull(OrdensProducao) || OrdensProducao.Numero == 0)
                    return tempo;

                if (Sequencial)
                {
                    foreach (var item in OrdensProducao.Itens)
                    {
                        if (OrdensProducao.Numero - 1 == OrdensProducao.Indice(item))
                        {
                            tempo += item.OrdemProducaoTempo;
                            continue;
                        }

                        tempo += item.OrdemProducaoTempo + IntervaloOrdens.TimeOfDay;
                    }
                }
                else
                {
                    tempo = OrdensProducao.Itens.Max(x => x.OrdemProducaoTempo);
                }

                var calculo = new CalculoTempo((decimal)tempo.TotalHours);

                Duracao = calculo.TempoString;
                return tempo;
            }
        }
        public string Duracao
        {
            get { return GetProperty(() => Duracao); }
            set { SetProperty(() => Duracao, value); }
        }
        public string DuracaoInterrupcoes
        {
            get { return GetProperty(() => DuracaoInterrupcoes); }
            set { SetProperty(() => DuracaoInterrupcoes, value); }
        }
        #endregion

        /// <summary>
        /// Any exception is shown through HelperException instead of being rethrown.
        /// </summary>
        public void Calcular()
        {
            try
            {
                if(_projetando)
                    return;

                // With no working days there is nothing to schedule against, so DataHoraFinal
                // keeps its current value.
                var jornada = Dto.JornadaTrabalho.DiasTrabalho.MorfarCollection();
                if (!jornada.Any())
                    return;

                var calculo = new CalculoProducao(Dto.Feriados, jornada);

                var interrupcao = _interrupcaoViewModel?.ObterInterrupcoes() ?? TimeSpan.Zero;
                DuracaoInterrupcoes = new CalculoTempo((decimal)interrupcao.TotalHours).TempoString;


                // Reading TempoTotal here also refreshes Duracao.
                DataHoraFinal = calculo.CalcularDataFinal(DataHoraInicial, TempoTotal + interrupcao);

                // The interruption view model is refreshed after the new end time is set.
                _interrupcaoViewModel?.AtualizarDados(this);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// The list is filled before the setters run, and the stored DataHoraFinal is loaded as is
        /// rather than recomputed, since the flag blocks Calcular.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            _projetando = true;

            Descricao = Dto.Descricao;

            OrdensProducao = new Lista<ItemProgramacaoIndustriaDto>();
            OrdensProducao.Adicionar(Dto.Itens);

            DataHoraInicial = Dto.DataHoraInicial;
            DataHoraFinal = Dto.DataHoraFinal;
            IntervaloOrdens = Dto.IntervaloOrdens;
            Sequencial = Dto.Sequencial;

            DormirAsync(200, o => { _projetando = false; });
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var programacaoDto = dto as ProgramacaoIndustriaDto;

            if (HelperObject.IsNull(programacaoDto))
                return;

            programacaoDto.Descricao = Descricao;
            programacaoDto.DataHoraInicial = DataHoraInicial;
            programacaoDto.DataHoraFinal = DataHoraFinal;
            programacaoDto.Itens = OrdensProducao.Itens;
            // A non-sequential schedule stores DateTime.MinValue as its interval, because only
            // sequential mode uses it.
            programacaoDto.IntervaloOrdens = Sequencial ? IntervaloOrdens : DateTime.MinValue;
            programacaoDto.Sequencial = Sequencial;

            // The base receives the cast local, not the caller's dto reference.
            base.AtualizarDto(ref programacaoDto);
        }

        public ICommand RemoverOrdemProducaoCommand { get; set; }
        public IFormulario CriarFormulario()
        {
            return new ProgramacaoIndustriaFormulario(Dto);
        }
        public string ToTituloLista()
        {
            return "Programações de produção";
        }
        public string ToTituloFicha()
        {
            return "Programação de produção";
        }
        /// <summary>
        /// After this, OrdensProducao is null and TempoTotal returns zero.
        /// </summary>
        public override void Dispose()
        {
            OrdensProducao.Dispose();
            OrdensProducao = null;
            base.Dispose();
        }
    }
}
