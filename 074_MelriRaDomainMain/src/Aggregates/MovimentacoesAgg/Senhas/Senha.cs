/*
 * Models a value string tied to a positive panel number, whose current situation is driven by a
 * list of history entries. The constructor validates its input, then seeds the list with one
 * Aguardando entry. AdicionarHistorico later adds entries, and every addition goes through
 * CriarHistoricoInicial, which also sets Situacao to the new entry's situation. Historicos and
 * Historico read that list sorted by DataHora.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas
{
    /// <summary>
    /// These are persistence attributes: the collection name here, and the index path on Situacao
    /// below.
    /// </summary>
    [CollectionName("Senhas")]
    public class Senha : EntityBase
    {
        private List<HistoricoSenha> _historicos;

        public Senha()
        {
        }

        public Senha(string nomeUsuario, string valor, int numeroPainel, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
        {
            // The list must exist before CriarHistoricoInicial runs at the end of the constructor.
            _historicos = new List<HistoricoSenha>();
            Id = id;
            // Both strings are checked with a minimum length of 1, and numeroPainel must be
            // greater than zero.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "nomeUsuario", GetType().Name));
            AssertionConcern.AssertArgumentLength(valor, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "valor", GetType().Name));
            AssertionConcern.AssertArgumentTrue(numeroPainel > 0, "numeroPainel");

            Valor = valor;

            NumeroPainel = numeroPainel;

            // An instance built through this constructor starts with exactly one Aguardando entry,
            // so Historico has an element to return.
            CriarHistoricoInicial(new Aguardando(), nomeUsuario, "Incluído");
        }

        public virtual string Valor { get; protected set; }

        public virtual int NumeroPainel { get; protected set; }

        [Index("Situacao.Codigo")]
        public virtual SituacaoSenha Situacao { get; protected set; }

        public virtual IEnumerable<HistoricoSenha> Historicos
        {
            // The entries are sorted on every read, while the backing list keeps insertion order.
            get { return _historicos.OrderBy(x => x.DataHora); }
            protected set { _historicos = value.ToList(); }
        }

        public virtual HistoricoSenha Historico
        {
            // Returns the newest entry by DataHora; LINQ Last() throws if the list is empty.
            get { return Historicos.Last(); }
        }

        private void CriarHistoricoInicial(SituacaoSenha situacao, string nomeUsuario, string observacao)
        {
            var historico = FluentFactory<HistoricoSenhaFactory>.Init()
                .SetarSituacaoSenha(situacao)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(observacao)
                .Criar();

            _historicos.Add(historico);

            // Situacao follows the most recently added entry, not the entry with the latest
            // DataHora.
            Situacao = historico.SituacaoSenha;
        }

        /// <summary>
        /// Only the Efetivada, Anunciada and Visualizada situations are appended; any other
        /// situation, such as Aguardando, is ignored without error. The passed instance is not
        /// stored: a new entry is built from its situation, user name and observation.
        /// </summary>
        public virtual void AdicionarHistorico(HistoricoSenha historico)
        {
            AdicionarHistoricoEfetivada(historico);
            AdicionarHistoricoAnunciada(historico);
            AdicionarHistoricoVisualizada(historico);
        }

        #region Helper

        #region HistoricoSenha

        private void AdicionarHistoricoEfetivada(HistoricoSenha historico)
        {
            if (!HelperObject.Is<Efetivada>(historico.SituacaoSenha))
                return;

            CriarHistoricoInicial(historico.SituacaoSenha, historico.NomeUsuario, historico.Observacao);
        }

        private void AdicionarHistoricoAnunciada(HistoricoSenha historico)
        {
            if (!HelperObject.Is<Anunciada>(historico.SituacaoSenha))
                return;

            CriarHistoricoInicial(historico.SituacaoSenha, historico.NomeUsuario, historico.Observacao);
        }

        private void AdicionarHistoricoVisualizada(HistoricoSenha historico)
        {
            if (!HelperObject.Is<Visualizada>(historico.SituacaoSenha))
                return;

            CriarHistoricoInicial(historico.SituacaoSenha, historico.NomeUsuario, historico.Observacao);
        }

        #endregion HistoricoSenha

        #endregion Helper
    }
}
