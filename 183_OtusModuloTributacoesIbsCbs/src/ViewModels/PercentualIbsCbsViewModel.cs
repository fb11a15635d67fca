/*
 * Holds the state percentage rows of an IBS/CBS tax record. The constructor subscribes to
 * DuplicarTributacaoIbsCbsEvent, so a detail's Duplicar command adds a copy here, and Dispose ends
 * that subscription. New and duplicated rows receive the states of the rows already in the list.
 * AtualizarDto writes every row's DTO into a TributacaoIbsCbsDto. The record is valid only when
 * the list is valid and a row exists for the issuer's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesIbsCbs.Events;
using Router = Otus.Infraestrutura.Models.DadosSistema;


namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualIbsCbsViewModel : ViewModelDetalheBase<UFTributacaoReformaTributariaViewModel, PercentualIbsCbsListaManutencaoDetalheViewModel, PercentualIbsCbsFichaManutencaoDetalheViewModel>
    {
        #region Attributes

        /// <summary>
        /// The issuer's state. Its IBGE code must appear among the rows for Valido to be true.
        /// </summary>
        private readonly UFDto _ufEmitente;
        /// <summary>
        /// The event subscription token. Dispose releases it and sets it to null.
        /// </summary>
        private IDisposable _disposable;

        #endregion


        #region .structors

        public PercentualIbsCbsViewModel(UFDto ufEmitente, List<UFTributacaoReformaTributariaViewModel> dtos)
            : base(dtos)
        {
            this._ufEmitente = ufEmitente;
            // Every published duplicate event of this type calls Duplicar until this instance is
            // disposed.
            this._disposable = Router.GetEventPublisher().GetEvent<DuplicarTributacaoIbsCbsEvent>().Subscribe(@event => this.Duplicar(@event.UFTributacaoReformaTributariaDto));
        }

        #endregion

        #region Methods

        public void Duplicar(UFTributacaoReformaTributariaDto dto)
        {
            // The copy receives the states of the current items as they are at the moment of
            // duplication.
            this.Adicionar(new UFTributacaoReformaTributariaViewModel(dto, this.ListaDetalheViewModel.Itens.Select(x => x.Model.UF)));
        }

        protected override UFTributacaoReformaTributariaViewModel CriarDto()
        {
            // A blank row for the base's add flow, given the states already in use.
            return new UFTributacaoReformaTributariaViewModel(new UFTributacaoReformaTributariaDto(), this.ListaDetalheViewModel.Itens.Select(x => x.Model.UF));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacaoIbsCbsDto = dto as TributacaoIbsCbsDto;

            // Targets that are not a TributacaoIbsCbsDto are ignored.
            if (tributacaoIbsCbsDto == null)
            {
                return;
            }

            // Select is deferred, so the rows are read when UfTributacoes is enumerated, not at
            // this point.
            tributacaoIbsCbsDto.UfTributacoes = this.Dto.Select(x => x.Dto);
            base.AtualizarDto(ref tributacaoIbsCbsDto);
        }

        #endregion

        #region Validation

        public override bool Valido
        {
            get
            {
                // For example, with an issuer IBGE code of 35 and rows for 33 and 41, this is
                // false even when every row is valid.
                return this.ListaDetalheViewModel.Valido && this.Dto.Any(x => x.Dto.UF.CodigoIbge.Equals(this._ufEmitente.CodigoIbge));
            }
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();

                // One message covers both failures, including invalid rows whose issuer state row
                // is present.
                if (!this.Valido)
                {
                    pendencias.Add("O 'Percentual estadual da UF do emitente' é obrigatório.");
                }


                return pendencias.ToArray();
            }
        }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            // The null-conditional call and the reset to null make repeated Dispose calls
            // harmless.
            this._disposable?.Dispose();
            this._disposable = null;

            base.Dispose();
        }

        #endregion


    }
}
