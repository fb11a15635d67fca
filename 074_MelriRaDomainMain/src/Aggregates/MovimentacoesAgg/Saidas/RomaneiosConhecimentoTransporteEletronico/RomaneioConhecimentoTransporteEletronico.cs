/*
 * Defines a company-scoped aggregate that groups referenced transport documents and volumes with
 * driver, plate, dates and carrier data. Its status is never set directly: each history entry
 * passed to AdicionarHistorico overwrites Situacao, and the full constructor starts every instance
 * with an Aguardando entry. Atualizar carries the stored history over to an incoming edited
 * instance and appends an edit entry, and only while the stored instance is still Aguardando. The
 * carrier Pessoa is kept in memory beside its reference and can be refilled later through
 * PreencherPessoa.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Collections;
using MelriRa.Infrastructure.Crosscutting.Enumerators;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.Communication.ContractsExec.Base;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.Communication.ContractsExec.Base.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.Communication.ContractsExec.Messages.Request;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.Communication.ContractsExec.Messages.Request.Enums;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.Communication.ContractsExec.Messages.Response;
using MelriRa.Infrastructure.Crosscutting.Messaging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    /// <summary>
    /// Persisted under the named collection; EmpresaReferencia and Numero carry index attributes
    /// for lookups.
    /// </summary>
    [CollectionNameAttribute("RomaneiosConhecimentoTransporteEletronico")]
    public class RomaneioConhecimentoTransporteEletronico : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Backing list behind Historicos, kept as a List so entries can be appended, cleared and
        /// replaced in place.
        /// </summary>
        private List<HistoricoRomaneioConhecimentoTransporteEletronico> historicos;

        /// <summary>
        /// Carrier object held only in memory beside TransportadoraReferencia; set by the
        /// constructor or by PreencherPessoa and read through GetPessoa.
        /// </summary>
        private Pessoa pessoa;

        /// <summary>
        /// Chave de negócio da empresa da entidade.
        /// </summary>
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Número do controle de entrega.
        /// </summary>
        [IndexAttribute("Numero")]
        public virtual long Numero { get; protected set; }

        /// <summary>
        /// Chave de negócio dos conhecimentos de transporte eletrônico referenciados.
        /// </summary>
        public virtual IEnumerable<ConhecimentoTransporteEletronicoReferenciado> ConhecimentoTransporteEletronicoReferenciados { get; protected set; }

        /// <summary>
        /// Volumes relacionados.
        /// </summary>
        public virtual IEnumerable<VolumeRomaneioConhecimentoTransporteEletronico> Volumes { get; protected set; }

        /// <summary>
        /// Imprimir as informações dos volumes.
        /// </summary>
        public virtual bool ImprimirVolumes { get; protected set; }

        /// <summary>
        /// Agrupar volumes na impressão.
        /// </summary>
        public virtual bool AgruparVolumesImpressao { get; protected set; }

        /// <summary>
        /// Observação.
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Motorista.
        /// </summary>
        public virtual string Motorista { get; protected set; }

        /// <summary>
        /// Placa.
        /// </summary>
        public virtual string Placa { get; protected set; }

        /// <summary>
        /// Data de chegada.
        /// </summary>
        public virtual DateTime DataChegada { get; set; }

        /// <summary>
        /// Data de saída.
        /// </summary>
        public virtual DateTime DataSaida { get; set; }

        /// <summary>
        /// Situação.
        /// </summary>
        public virtual SituacaoMovimentacao Situacao { get; protected set; }

        /// <summary>
        /// Chave de negócio da transportadora.
        /// </summary>
        public virtual ObjectId TransportadoraReferencia { get; protected set; }

        /// <summary>
        /// Like DataChegada and DataSaida, these three values have public setters, so they can
        /// change after construction without any assertion.
        /// </summary>
        public virtual int Tara { get; set; }

        public virtual int CapacidadeKg { get; set; }

        public virtual int CapacidadeM3 { get; set; }

        /// <summary>
        /// Exposes the history list; the setter materializes the given sequence into a new list, so
        /// later appends never touch the caller's collection.
        /// </summary>
        public virtual IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronico> Historicos
        {
            get { return historicos; }
            protected set { historicos = value.ToList(); }
        }

        /// <summary>
        /// Lists the statuses the entity may move to next, rebuilt on every read.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();

                // Any status other than Aguardando yields an empty list, so a cancelled or
                // concluded instance offers no transitions.
                if (!Situacao.Is<Aguardando>())
                    return situacoes;

                // From Aguardando exactly two targets are offered, Cancelado then Concluido.
                situacoes.Add(new Cancelado());
                situacoes.Add(new Concluido());
                return situacoes;
            }
        }

        /// <summary>
        /// Creates the history list up front so AdicionarHistorico and ProcessarHistorico never
        /// meet a null list on an instance built this way.
        /// </summary>
        public RomaneioConhecimentoTransporteEletronico() { historicos = new List<HistoricoRomaneioConhecimentoTransporteEletronico>(); }

        public RomaneioConhecimentoTransporteEletronico(ObjectId empresaReferencia, long numero, IEnumerable<ConhecimentoTransporteEletronicoReferenciado> conhecimentoTransporteEletronicoReferenciados, string observacao, string nomeUsuario, string motorista, string placa, DateTime dataChegada, DateTime dataSaida, Pessoa transportadora, int tara, int capacidadeKg, int capacidadeM3, IEnumerable<VolumeRomaneioConhecimentoTransporteEletronico> volumes, bool imprimirVolumes, bool agruparVolumesImpressao, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            historicos = new List<HistoricoRomaneioConhecimentoTransporteEletronico>();
            // The company reference must be set; a default or empty ObjectId fails the assertion.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), String.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            // At least one referenced document is required; an empty sequence fails the assertion.
            AssertionConcern.AssertArgumentTrue(conhecimentoTransporteEletronicoReferenciados.Any(), String.Format(Messages.exception_Invalido, nameof(conhecimentoTransporteEletronicoReferenciados), GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            ConhecimentoTransporteEletronicoReferenciados = conhecimentoTransporteEletronicoReferenciados;
            Observacao = observacao;
            Motorista = motorista;
            Placa = placa;
            DataChegada = dataChegada;
            DataSaida = dataSaida;
            pessoa = transportadora;
            Tara = tara;
            CapacidadeKg = capacidadeKg;
            CapacidadeM3 = capacidadeM3;
            // The carrier reference comes from the given Pessoa's Id; when no carrier is given it
            // falls back to the result of HelperObjectId.TryParseReferencia.
            TransportadoraReferencia = transportadora.IsNull() ? HelperObjectId.TryParseReferencia(string.Empty) : transportadora.Id;
            Volumes = volumes;
            ImprimirVolumes = imprimirVolumes;
            AgruparVolumesImpressao = agruparVolumesImpressao;

            // Builds the search terms: the number always, the plate and driver when not empty,
            // then each referenced document's reference and number.
            AdicionarInformacaoPesquisa(Numero.ToString());
            if (!string.IsNullOrEmpty(Placa))
            {
                AdicionarInformacaoPesquisa(Placa);
            }
            if (!string.IsNullOrEmpty(Motorista))
            {
                AdicionarInformacaoPesquisa(Motorista);
            }
            AdicionarInformacaoPesquisa(Motorista);
            foreach (var c in ConhecimentoTransporteEletronicoReferenciados)
            {
                AdicionarInformacaoPesquisa(c.ConhecimentoTransporteEletronicoReferencia.ToStringEmptyWhenDefault());
                AdicionarInformacaoPesquisa(c.Numero.ToString());
            }
            // Runs last so the initial Aguardando entry also sets Situacao; without it a new
            // instance would have no status.
            AdicionarHistoricoPendente(nomeUsuario);
        }

        /// <summary>
        /// Appends the entry and makes its status the current one, so the most recently added entry
        /// always decides Situacao.
        /// </summary>
        public virtual void AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronico historico)
        {
            historicos.Add(historico);
            Situacao = historico.Situacao;
        }

        /// <summary>
        /// Builds an Aguardando entry stamped with the local clock and the note "Incluído", then
        /// records it through AdicionarHistorico.
        /// </summary>
        public virtual void AdicionarHistoricoPendente(string nomeUsuario)
        {
            var historico = HistoricoRomaneioConhecimentoTransporteEletronico
                .Criar()
                .ComSituacao(new Aguardando())
                .ComData(DateTime.Now)
                .ComNomeUsuario(nomeUsuario)
                .ComObservacao("Incluído")
                .Build();

            AdicionarHistorico(historico);

        }

        /// <summary>
        /// Replaces the whole history with the given entries but leaves Situacao as it is; a null
        /// or empty input returns early and keeps the current history.
        /// </summary>
        public virtual void ProcessarHistorico(IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronico> historicos)
        {
            var l = historicos.ToListEmptyWhenNull();

            if (!l.Any())
                return;

            if (this.historicos.IsNull())
                this.historicos = new List<HistoricoRomaneioConhecimentoTransporteEletronico>();

            this.historicos.Clear();
            this.historicos.AddRange(l);
        }

        /// <summary>
        /// Returns the incoming instance, not this one, after moving this instance's history onto
        /// it and appending an "Editado" entry.
        /// </summary>
        public virtual RomaneioConhecimentoTransporteEletronico Atualizar(RomaneioConhecimentoTransporteEletronico controleEntrega, string nomeUsuario)
        {
            // Editing is allowed only while this stored instance is Aguardando; any other status
            // throws with its description in the message.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), $"{GetType().Name} {Situacao.Descricao} não pode ser atualizada.");
            AssertionConcern.AssertArgumentNotNull(controleEntrega, String.Format(Messages.exception_NaoPodeSerNulo, nameof(controleEntrega), GetType().Name));

            // Overwrites the incoming instance's own "Incluído" entry with the stored history, so
            // the audit trail continues, unless the stored history is empty.
            controleEntrega.ProcessarHistorico(Historicos);
            // The edit entry reuses the incoming instance's current status, so adding it leaves
            // Situacao unchanged while recording who edited and when.
            controleEntrega.AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronico.Criar()
                .ComSituacao(controleEntrega.Situacao)
                .ComData(DateTime.Now)
                .ComNomeUsuario(nomeUsuario)
                .ComObservacao("Editado")
                .Build());

            return controleEntrega;
        }

        /// <summary>
        /// Unlike the constructor, this path requires a positive number; zero or a negative value
        /// throws.
        /// </summary>
        public virtual void SetarNumero(long numero)
        {
            AssertionConcern.AssertArgumentTrue(numero > 0, String.Format(Messages.exception_Invalido, nameof(Numero), GetType().Name));
            Numero = numero;
        }

        /// <summary>
        /// Looks up the carrier among the given people by matching Id to TransportadoraReferencia;
        /// with no match, or when the reference was never set, pessoa becomes null.
        /// </summary>
        public virtual void PreencherPessoa(IEnumerable<Pessoa> pessoas)
        {
            pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(TransportadoraReferencia));
        }

        /// <summary>
        /// Returns only the in-memory carrier, so the value is null unless the constructor received
        /// one or PreencherPessoa found a match.
        /// </summary>
        public virtual Pessoa GetPessoa()
        {
            return pessoa;
        }
    }
}
