/*
 * Models a request to void a range of document numbers for one company, validating its fields and
 * recording every change as a history entry. The main constructor and Atualizar both run Validar,
 * assign the fields, append an entry through Take and then rebuild the search terms through
 * Trilhar. Take keeps Situacao equal to the status of the newest entry. Efetivar appends a
 * processed entry and raises a domain event. Once Situacao is Efetivada, Atualizar refuses further
 * edits.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.AuxiliaresEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    [CollectionName("Inutilizacoes")]
    public class Inutilizacao : Core.Entity, IEntityEmpresa
    {
        public Inutilizacao(ObjectId empresaReferencia, string cnpj, int codigoIbgeUf, int ano, int modelo, string serie, long numeroInicial, long numeroFinal, string justificativa, string nomeUsuario,
            ObjectId movimentacaoReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Validation runs before any assignment, so invalid input throws and leaves no
            // property set.
            Validar(empresaReferencia, cnpj, modelo, serie, numeroInicial, numeroFinal, justificativa);
            // CodigoIbgeUf is checked only here, because Atualizar does not accept it.
            AssertionConcern.AssertArgumentTrue(codigoIbgeUf > 0, string.Format(Messages.exception_Invalido, nameof(CodigoIbgeUf), typeof(Inutilizacao).Name));

            EmpresaReferencia = empresaReferencia;
            Cnpj = cnpj;
            CodigoIbgeUf = codigoIbgeUf;
            Ano = ano;
            Modelo = modelo;
            Serie = serie;
            NumeroInicial = numeroInicial;
            NumeroFinal = numeroFinal;
            // The length rule in Validar applies to the raw justification, before its spaces are
            // cleaned.
            Justificativa = HelperString.LimparEspacos(justificativa);
            MovimentacaoReferencia = movimentacaoReferencia;

            // Take must run before Trilhar, because Trilhar reads the status of the newest history
            // entry.
            Take(HistoricoInutilizacao.Criar(nomeUsuario, SituacaoInutilizacao.Aguardando, "Inclusão", DateTime.Now));
            Trilhar();
        }

        /// <summary>
        /// Creates an instance with no validation and no history, so Historicos stays unset.
        /// </summary>
        public Inutilizacao()
        {
        }

        /// <summary>
        /// Throws on the first rule that fails. Numbers must lie in 1..999999999 and the range may
        /// span at most 10000. For example, 1 to 10001 gives a difference of 10000 and passes,
        /// while 1 to 10002 fails.
        /// </summary>
        private void Validar(ObjectId empresaReferencia, string cnpj, int modelo, string serie, long numeroInicial, long numeroFinal, string justificativa)
        {
            //Verifica se o CNPJ é válido             
            AssertionConcern.AssertArgumentLength(cnpj, 14, 14, string.Format(Messages.exception_Invalido, nameof(Cnpj), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentFalse(Core.HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_NaoPodeSerNulo, "Emitente", typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentLength(serie, 1, 3, string.Format(Messages.exception_Invalido, nameof(Serie), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentLength(justificativa, 15, 255, string.Format(Messages.exception_Invalido, nameof(Justificativa), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentTrue(numeroInicial <= numeroFinal, string.Format(Messages.exception_Invalido, nameof(NumeroFinal), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentRange(numeroInicial, 1, 999999999, string.Format(Messages.exception_Invalido, nameof(NumeroInicial), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentRange(numeroFinal, 1, 999999999, string.Format(Messages.exception_Invalido, nameof(NumeroFinal), typeof(Inutilizacao).Name));

            // Only the two model codes 55 and 65 are accepted.
            AssertionConcern.AssertArgumentTrue(modelo == 55 || modelo == 65, string.Format(Messages.exception_Invalido, nameof(Modelo), typeof(Inutilizacao).Name));

            AssertionConcern.AssertArgumentTrue((numeroFinal - numeroInicial) <= 10000, string.Format(Messages.exception_Invalido, nameof(NumeroFinal), typeof(Inutilizacao).Name));
        }

        /// <summary>
        /// Search terms are cleared first, so repeated calls replace the previous terms instead of
        /// adding duplicates.
        /// </summary>
        private void Trilhar()
        {
            LimparInformacoesPesquisa();

            AdicionarInformacaoPesquisa(Serie);
            AdicionarInformacaoPesquisa(Modelo.ToString());
            AdicionarInformacaoPesquisa(NumeroInicial.ToString());
            AdicionarInformacaoPesquisa(NumeroFinal.ToString());
            AdicionarInformacaoPesquisa(Justificativa);
            AdicionarInformacaoPesquisa(HelperEnum.RetornarDescricao(Historico.Situacao));
        }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string Cnpj { get; protected set; }

        public virtual int CodigoIbgeUf { get; protected set; }

        public virtual int Ano { get; protected set; }

        public virtual int Modelo { get; protected set; }

        public virtual string Serie { get; protected set; }

        public virtual long NumeroInicial { get; protected set; }

        public virtual long NumeroFinal { get; protected set; }

        public virtual string Justificativa { get; protected set; }

        public virtual SituacaoInutilizacao Situacao { get; protected set; }

        /// <summary>
        /// Returns the newest entry. LastOrDefault throws if Historicos is null, as it is after the
        /// parameterless constructor.
        /// </summary>
        public virtual HistoricoInutilizacao Historico => Historicos.LastOrDefault();

        public virtual IEnumerable<HistoricoInutilizacao> Historicos { get; protected set; }

        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public virtual void Atualizar(ObjectId empresaReferencia, string cnpj, int ano, int modelo, string serie, long numeroInicial, long numeroFinal, string justificativa, bool ativo, string nomeUsuario)
        {
            // Only an Efetivada status blocks the update. Any other status allows it.
            AssertionConcern.AssertArgumentFalse(Situacao == SituacaoInutilizacao.Efetivada, string.Format(Messages.exception_Invalido, nameof(Situacao), typeof(Inutilizacao).Name));

            Validar(empresaReferencia, cnpj, modelo, serie, numeroInicial, numeroFinal, justificativa);

            EmpresaReferencia = empresaReferencia;
            Cnpj = cnpj;
            Ano = ano;
            Modelo = modelo;
            Serie = serie;
            NumeroInicial = numeroInicial;
            NumeroFinal = numeroFinal;
            Justificativa = HelperString.LimparEspacos(justificativa);

            // Ativo changes only after validation passes.
            Ativo = ativo;

            // Each update appends a new Aguardando entry, which resets Situacao through Take.
            Take(HistoricoInutilizacao.Criar(nomeUsuario, SituacaoInutilizacao.Aguardando, "Alteração", DateTime.Now));

            Trilhar();
        }

        /// <summary>
        /// Adds the entry to a list built from the current history and reassigns Historicos.
        /// Situacao then matches the status of the entry that was just added.
        /// </summary>
        private void Take(HistoricoInutilizacao historico)
        {
            var historicos = Historicos.ToListEmptyWhenNull();

            historicos.Add(historico);

            Historicos = historicos;

            Situacao = historico.Situacao;
        }

        /// <summary>
        /// The appended processed entry sets Situacao to whatever status that entry carries. The
        /// event is raised only after the history and search terms have been updated.
        /// </summary>
        public virtual void Efetivar(string nomeUsuario, int codigoStatus, string motivo, string protocolo, DateTime dataHora)
        {
            Take(HistoricoInutilizacaoProcessado.Criar(nomeUsuario, codigoStatus, motivo, protocolo, dataHora));
            Trilhar();

            DomainEvent.Raise(new InutilizouNumeracaoNumeracaoEvent(this));
        }
    }
}
