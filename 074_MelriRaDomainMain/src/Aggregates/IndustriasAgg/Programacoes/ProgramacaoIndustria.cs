/*
 * Models a production schedule stored in a MongoDB collection, tied to one company, with a time
 * window, items, interruptions and a status history. In this class, Situacao changes only through
 * InserirHistorico, which appends a HistoricoIndustria entry and copies that entry's situation.
 * The constructor validates the input and records a code 1 entry. Concluir and Inutilizar require
 * an awaiting schedule and record codes 2 and 12. AtualizarOrdemProducao records code 2 once every
 * item is complete.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    [CollectionName("ProgramacoesIndustria")]
    public class ProgramacaoIndustria : EntityBase, IEntityEmpresa
    {
        #region [ Construtor ]

        public ProgramacaoIndustria(string descricao, DateTime dataHoraInicial, DateTime dataHoraFinal, DateTime intervaloOrdens,
            IEnumerable<ItemProgramacaoIndustria> itens, IEnumerable<Interrupcao> interrupcoes, bool sequencial, string nomeUsuario,
            ObjectId empresaReferencia, ObjectId id = default(ObjectId))
            : base(id)
        {
            // A description must have at least one character.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue,
                string.Format(Resources.Messages.exception_Invalido, "Descricao", GetType().Name));
            // At least one item is required; ToListEmptyWhenNull lets a null sequence reach the
            // same check instead of failing on Any.
            AssertionConcern.AssertArgumentTrue(itens.ToListEmptyWhenNull().Any(),
                string.Format(Resources.Messages.exception_Invalido, "Itens", GetType().Name));

            Descricao = descricao;
            DataHoraInicial = dataHoraInicial;
            DataHoraFinal = dataHoraFinal;
            IntervaloOrdens = intervaloOrdens;
            Itens = itens;
            // Interrupcoes gets no check, so it may be null or empty.
            Interrupcoes = interrupcoes;
            Sequencial = sequencial;
            EmpresaReferencia = empresaReferencia;

            // This runs after the fields are set, so a new schedule starts with one history entry
            // and Situacao taken from code 1.
            InserirHistorico(
                HistoricoIndustria.Criar()
                    .ComNomeUsuario(nomeUsuario)
                    .ComSituacao(
                        SituacoesMovimentacao.ObterPorCodigo(1)).Build());
        }

        /// <summary>
        /// Runs no validation and records no history, so Historicos and Situacao keep their default
        /// values here.
        /// </summary>
        public ProgramacaoIndustria()
        {
        }

        #endregion

        #region [ Propriedades ]

        public virtual string Descricao { get; protected set; }
        public virtual DateTime DataHoraInicial { get; protected set; }
        public virtual DateTime DataHoraFinal { get; protected set; }
        public virtual DateTime IntervaloOrdens { get; protected set; }
        public virtual IEnumerable<ItemProgramacaoIndustria> Itens { get; protected set; }
        public virtual IEnumerable<Interrupcao> Interrupcoes { get; protected set; }
        public virtual bool Sequencial { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual SituacaoMovimentacao Situacao { get; protected set; }
        public virtual IEnumerable<HistoricoIndustria> Historicos { get; protected set; }

        #endregion

        #region [ Metodos ]

        internal virtual void InserirHistorico(HistoricoIndustria historicoIndustria)
        {
            // The history is rebuilt as a list and reassigned, so this works whether Historicos is
            // null or an existing sequence.
            var historicos = Historicos.ToListEmptyWhenNull();
            historicos.Add(historicoIndustria);
            Historicos = historicos;

            // Situacao always mirrors the most recently inserted entry.
            Situacao = historicoIndustria.Situacao;
        }

        public virtual ProgramacaoIndustria Atualizar(ProgramacaoIndustria programacaoIndustria)
        {
            // Only a schedule whose current situation is Aguardando can be edited; this is checked
            // before the argument's null check.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), 
                string.Format("Ordem de produção {0} {1}", Situacao.Descricao, "não pode ser atualizado."));
            AssertionConcern.AssertArgumentNotNull(programacaoIndustria,
                string.Format(Resources.Messages.exception_NaoPodeSerNulo, "programacaoIndustria", GetType().Name));

            // The edit entry is appended to this instance's history, but the combined list goes
            // onto the argument. The user name comes from the first entry in the argument's
            // history, so the argument needs at least one entry, as the constructor provides. The
            // argument's Situacao is left unchanged.
            var historicos = Historicos.ToListEmptyWhenNull();
            historicos.Add(HistoricoIndustria.Criar()
                .ComObservacao("Editado")
                .ComNomeUsuario(programacaoIndustria.Historicos.FirstOrDefault().NomeUsuario)
                .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(1))
                .Build());

            programacaoIndustria.Historicos = historicos;

            return programacaoIndustria;
        }

        public virtual ProgramacaoIndustria AtualizarOrdemProducao(OrdemProducao ordemProducao)
        {
            // Every item is given the order before completion is checked, so an item finished by
            // this order counts toward the check below.
            foreach (var item in Itens)
            {
                item.AtualizarOrdemProducao(ordemProducao);
            }

            // For example, with three items of which two are Concluido, nothing is recorded; once
            // the third reports Concluido, a code 2 entry is added using the user from the order's
            // latest history entry.
            if (Itens.All(x => x.Concluido))
            {
                InserirHistorico(HistoricoIndustria.Criar()
                    .ComObservacao("Todas as ordens de produção foram concluídas.")
                    .ComNomeUsuario(ordemProducao.Historicos.LastOrDefault().NomeUsuario)
                    .ComSituacao(SituacoesMovimentacao.ObterPorCodigo(2))
                    .Build());
            }

            return this;
        }

        public virtual ProgramacaoIndustria Concluir(string nomeUsuario, string observacao)
        {
            // Concluir and Inutilizar share the Aguardando guard, so a schedule can be closed by
            // either path only once.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(),
                string.Format("Ordem de produção '{0}' não pode ser concluída.", Situacao.Descricao));
            InserirHistorico(HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComObservacao(observacao).ComSituacao(
                SituacoesMovimentacao.ObterPorCodigo(2)).Build());
            return this;
        }

        public virtual ProgramacaoIndustria Inutilizar(string nomeUsuario, string observacao)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(),
                string.Format("Ordem de produção '{0}' não pode ser inutilizada.", Situacao.Descricao));
            InserirHistorico(HistoricoIndustria.Criar().ComNomeUsuario(nomeUsuario).ComObservacao(observacao).ComSituacao(
                SituacoesMovimentacao.ObterPorCodigo(12)).Build());
            return this;
        }

        #endregion
    }
}
