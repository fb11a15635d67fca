/*
 * Abstract base for movimentação detail view models: it holds a DataHoraInicial to DataHoraFinal
 * range and three filter lists, OrigensMovimentacoes, FiltrosDataHora and SituacoesMovimentacoes,
 * for derived classes. ProjectedAsViewModel sets the default range and fills the lists, and
 * Dispose releases them. Report texts, layout and search members are not defined here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public abstract class MovimentacoesBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        /// <summary>
        /// Calls the base parameterless constructor, so no IImpressaoRelatorioService is passed on.
        /// </summary>
        protected MovimentacoesBaseDetalheViewModel()
        {
        }

        protected MovimentacoesBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
        }

        public DateTime DataHoraInicial
        {
            get
            {
                return GetProperty(() => DataHoraInicial);
            }
            set
            {
                SetProperty(() => DataHoraInicial, value);
            }
        }

        public DateTime DataHoraFinal
        {
            get
            {
                return GetProperty(() => DataHoraFinal);
            }
            set
            {
                SetProperty(() => DataHoraFinal, value);
            }
        }

        public Lista<OrigemPesquisaMovimentacao> OrigensMovimentacoes
        {
            get
            {
                return GetProperty(() => OrigensMovimentacoes);
            }
            set
            {
                SetProperty(() => OrigensMovimentacoes, value);
            }
        }

        public Lista<KeyValuePair<string, FiltroDataHoraMovimentacao>> FiltrosDataHora
        {
            get
            {
                return GetProperty(() => FiltrosDataHora);
            }
            set
            {
                SetProperty(() => FiltrosDataHora, value);
            }
        }

        public Lista<SituacaoMovimentacao> SituacoesMovimentacoes
        {
            get
            {
                return GetProperty(() => SituacoesMovimentacoes);
            }
            set
            {
                SetProperty(() => SituacoesMovimentacoes, value);
            }
        }

        /// <summary>
        /// Lista is not created here, so a derived class has to create it itself.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Default range is from midnight today to the current moment.
            DataHoraInicial = DateTime.Now.Date;
            DataHoraFinal = DateTime.Now;

            FiltrosDataHora = new Lista<KeyValuePair<string, FiltroDataHoraMovimentacao>>();
            // Filled with the name/value pairs for FiltroDataHoraMovimentacao, then positioned on
            // its first entry.
            FiltrosDataHora.Adicionar(HelperEnum.ObterParDeValores<FiltroDataHoraMovimentacao>());
            FiltrosDataHora.PosicionarNoPrimeiro();

            OrigensMovimentacoes = new Lista<OrigemPesquisaMovimentacao>();
            // Origins come from OrigensPesquisaMovimentacao.Dados narrowed by ObterPorSistema with
            // the system Tipo and the HabilitadoMEI flag; entries with Codigo 99 or 98 are then
            // dropped.
            OrigensMovimentacoes.Adicionar(OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Dados, Otus.Infraestrutura.Models.DadosSistema.Sistema.Tipo,
                Otus.Infraestrutura.Models.DadosSistema.HabilitadoMEI).Where(o => !HelperBool.In(o.Codigo, 99, 98)));

            SituacoesMovimentacoes = new Lista<SituacaoMovimentacao>();
            // Takes every entry of SituacoesMovimentacao.Dados with no filter and, unlike the
            // other two lists, is not positioned on an entry here.
            SituacoesMovimentacoes.Adicionar(SituacoesMovimentacao.Dados);
        }

        /// <summary>
        /// Disposes each filter list if set, clears the properties, then calls the base Dispose
        /// last.
        /// </summary>
        public override void Dispose()
        {
            OrigensMovimentacoes?.Dispose();
            FiltrosDataHora?.Dispose();
            SituacoesMovimentacoes?.Dispose();
            OrigensMovimentacoes = null;
            FiltrosDataHora = null;
            SituacoesMovimentacoes = null;
            base.Dispose();
        }
    }
}
