/*
 * Edits the per-UF percentage rows of a state taxation record. Every row shares the emitter's UF
 * and tax regime, which are captured at construction. New rows come from the base add flow through
 * CriarDto, or from a duplicate event published elsewhere, and each new row receives the UFs
 * already in the list. On save, AtualizarDto hands the rows' DTOs to the parent record, and
 * validity requires a row for the emitter's own UF. The event subscription stays active until
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Identidades;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting;
using Otus.Modulo.TributacoesEstaduais.Events;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualEstadualViewModel : Otus.Infraestrutura.ViewModels.ViewModelDetalheBase<UFTributacaoViewModel,
        PercentualEstadualListaManutencaoDetalheViewModel, PercentualEstadualFichaManutencaoDetalheViewModel>
    {
        private readonly UFDto _ufEmitente;
        private readonly RegimeTributarioDto _regimeTributario;

        public PercentualEstadualViewModel(UFDto ufEmitente, RegimeTributarioDto regimeTributario, List<UFTributacaoViewModel> dtos) : base(dtos)
        {
            _ufEmitente = ufEmitente;
            _regimeTributario = regimeTributario;

            // The subscription token is kept so Dispose can detach it; otherwise a disposed screen
            // would keep adding rows on later duplicate events.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<DuplicarTributacaoEstadualEvent>().Subscribe(@event =>
            {
                Duplicar(@event.UFTributacaoDto);
            });
        }

        public void Duplicar(UFTributacaoDto dto)
        {
            // The UF list is taken at call time from the rows now shown, so a row added just
            // before this call is included.
            Adicionar(new UFTributacaoViewModel(_ufEmitente, _regimeTributario, dto,
                (from x in ListaDetalheViewModel.Itens
                select x.Model.UF).ToList()));
        }

        protected override UFTributacaoViewModel CriarDto()
        {
            return new UFTributacaoViewModel(_ufEmitente, _regimeTributario, new UFTributacaoDto(), 
                (from x in ListaDetalheViewModel.Itens select x.Model.UF).ToList());
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacaoEstadualDto = dto as TributacaoEstadualDto;

            if (tributacaoEstadualDto == null)
                return;

            // This is a deferred LINQ query, evaluated when the parent DTO is enumerated, so it
            // reflects the rows present then rather than at this call.
            tributacaoEstadualDto.UfTributacoes = (from x in this.Dto select x.Dto);

            base.AtualizarDto(ref tributacaoEstadualDto);
        }
        public override bool Valido
        {
            get
            {
                // Rows are matched to the emitter by IBGE code, not by object identity, so an
                // empty list is invalid even when ListaDetalheViewModel reports valid.
                return ListaDetalheViewModel.Valido && this.Dto.Any(x=> x.Dto.UF.CodigoIbge.Equals(_ufEmitente.CodigoIbge));
            }
        }
        public override string[] Pendencies
        {
            get
            {
                var listPendencias = new List<string>();

                if (!Valido)
                {
                    // Any false Valido, whether it comes from the list or from the missing emitter
                    // row, produces this single message.
                    listPendencias.Add("O 'Percentual estadual da UF do emitente' é obrigatório.");
                }


                return listPendencias.ToArray();
            }
        }
        private IDisposable _disposable;
        public override void Dispose()
        {
            _disposable?.Dispose();
            // Cleared so that a second Dispose does not dispose the token again.
            _disposable = null;
            base.Dispose();
        }
    }
}
