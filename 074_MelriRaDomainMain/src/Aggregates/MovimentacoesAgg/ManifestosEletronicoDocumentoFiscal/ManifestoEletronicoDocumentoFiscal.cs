/*
 * Holds one electronic manifest as a document entity: load, route, modal, unloading, insurance,
 * payment and referenced-document data, plus a status history. The full constructor rejects a
 * missing company or sequence reference, missing states or modal, and empty loading or unloading
 * lists, then records an initial Aguardando entry. Every status change goes through
 * SetarSituacaoMovimentacao, which appends a Historico and sets Situacao in the same step.
 * AdicionarHistorico routes an incoming entry by the type of its situation, and only Cancelado and
 * Encerrado require the current status to be Concluido. Atualizar moves this instance's history
 * onto a replacement instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// Persisted under the collection name given in the attribute. Situacao and _historicos are
    /// meant to move together, because SetarSituacaoMovimentacao is the only method here that
    /// appends an entry and it also updates Situacao.
    /// </summary>
    [CollectionName("ManifestosEletronicoDocumentoFiscal")]
    public class ManifestoEletronicoDocumentoFiscal : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Stored in insertion order. The Historicos getter sorts a view by DataHora, so readers
        /// and this list can disagree on which entry is last.
        /// </summary>
        private List<Historico> _historicos;
        private ObjectId _empresaReferencia;
        private ObjectId _sequenciaMovimentacaoReferencia;
        private int _tipoEmitente;
        private int _tipoTransportador;
        private long _numero;
        private string _serie;
        private string _chaveAcesso;
        private UF _ufInicial;
        private UF _ufFinal;
        private DateTime _dataHoraEmissao;
        private DateTime _dataHoraInicioViagem;
        private decimal _valorCarga;
        private string _unidadePesoBruto;
        private decimal _totalPesoBruto;
        private IEnumerable<string> _lacresMdfe;
        private IEnumerable<Municipio> _municipiosCarregamento;
        private IEnumerable<Percurso> _percursos;
        private IModal _modal;
        private IEnumerable<Descarregamento> _descarregamentos;
        private IEnumerable<Seguro> _seguros;
        private string _informacoesAdicionais;
        private string _informacoesComplementares;
        private IEnumerable<string> _documentosAutorizadosObterXml;
        private IEnumerable<string> _documentosReferenciados;
        private SituacaoMovimentacao _situacao;
        private ProdutoPredominante _produtoPredominante;
        private IEnumerable<PagamentoMdfe> _pagamentosFrete;

        /// <summary>
        /// Assigns nothing, so every field, including _historicos, keeps its default null until a
        /// setter or ProcessarHistorico fills it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManifestoEletronicoDocumentoFiscal()
        {
        }

        /// <summary>
        /// Versao and id default to their zero values and are passed to the base class unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManifestoEletronicoDocumentoFiscal(string nomeUsuario, ObjectId empresaReferencia, int tipoEmitente, int tipoTransportador, long numero, string serie, ObjectId sequenciaMovimentacaoReferencia, UF ufInicial, UF ufFinal, DateTime dataHoraEmissao, DateTime dataHoraInicioViagem, decimal valorCarga, string unidadePesoBruto, decimal totalPesoBruto, IEnumerable<string> lacresMdfe, IEnumerable<Municipio> municipiosCarregamento, IEnumerable<Percurso> percursos, IModal modal, IEnumerable<Descarregamento> descarregamentos, IEnumerable<Seguro> seguros, string informacoesAdicionais, string informacoesComplementares, IEnumerable<string> documentosAutorizadosObterXml, IEnumerable<string> documentosReferenciados, ProdutoPredominante produtoPredominante, IEnumerable<PagamentoMdfe> pagamentosFrete, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            // Created before any assertion and before the Aguardando entry at the end of the
            // constructor, which appends to this list.
            _historicos = new List<Historico>();

            // Normalised once, so the assertions below and the stored property see the same
            // materialised list.
            var municipiosListEmptyWhenNull = municipiosCarregamento.ToListEmptyWhenNull();
            var descarregamentosListEmptyWhenNull = descarregamentos.ToListEmptyWhenNull();

            // A default or empty ObjectId for either reference fails the assertion before any
            // field is assigned.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            AssertionConcern.AssertArgumentFalse(sequenciaMovimentacaoReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "SequenciaMovimentacaoReferencia", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ufInicial, string.Format(Messages.exception_NaoPodeSerNulo, "UfInicial", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(ufFinal, string.Format(Messages.exception_NaoPodeSerNulo, "UfFinal", GetType().Name));
            // Loading municipalities and unloadings are checked with Any on the normalised lists,
            // so a null argument and an empty one fail in the same way.
            AssertionConcern.AssertArgumentTrue(municipiosListEmptyWhenNull.Any(), string.Format(Messages.exception_Invalido, "MunicipiosCarregamento", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(modal, string.Format(Messages.exception_NaoPodeSerNulo, "Modal", GetType().Name));
            AssertionConcern.AssertArgumentTrue(descarregamentosListEmptyWhenNull.Any(), string.Format(Messages.exception_Invalido, "Descarregamentos", GetType().Name));

            // Assignments go through the protected setters, so an override in a subclass also runs
            // during construction.
            EmpresaReferencia = empresaReferencia;
            TipoEmitente = tipoEmitente;
            TipoTransportador = tipoTransportador;
            Numero = numero;
            Serie = serie;
            SequenciaMovimentacaoReferencia = sequenciaMovimentacaoReferencia;

            UfInicial = ufInicial;
            UfFinal = ufFinal;
            DataHoraEmissao = dataHoraEmissao;
            DataHoraInicioViagem = dataHoraInicioViagem;
            ValorCarga = valorCarga;
            UnidadePesoBruto = unidadePesoBruto;
            TotalPesoBruto = totalPesoBruto;
            LacresMdfe = lacresMdfe;
            // The normalised lists are stored here, while percursos, seguros, lacres and the other
            // sequences are stored as passed and may be null.
            MunicipiosCarregamento = municipiosListEmptyWhenNull;
            Percursos = percursos;
            Modal = modal;
            Descarregamentos = descarregamentosListEmptyWhenNull;
            Seguros = seguros;
            InformacoesAdicionais = informacoesAdicionais;
            InformacoesComplementares = informacoesComplementares;
            DocumentosReferenciados = documentosReferenciados;
            DocumentosAutorizadosObterXml = documentosAutorizadosObterXml;
            ProdutoPredominante = produtoPredominante;
            PagamentosFrete = pagamentosFrete;

            // A number of zero or below is not added as search information. SetarNumero adds it
            // later once a positive number is assigned.
            if (Numero > 0)
                AdicionarInformacaoPesquisa(Numero.ToString());

            // No line in this constructor assigns ChaveAcesso, so this passes whatever the
            // property holds at this point. SetarChaveAcesso adds the key again when it is set.
            AdicionarInformacaoPesquisa(ChaveAcesso);
            // Invariant culture fixes the text as MM/dd/yyyy HH:mm:ss, so the search entry does
            // not depend on the thread's culture.
            AdicionarInformacaoPesquisa(DataHoraEmissao.ToString(CultureInfo.InvariantCulture));

            // This runs last, so the first history entry and the initial Situacao reflect a fully
            // assigned instance.
            SetarSituacaoMovimentacao(new Aguardando(), nomeUsuario, "Incluído");

        }

        /// <summary>
        /// The index attribute on the company reference goes with the IEntityEmpresa contract this
        /// class implements.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _empresaReferencia;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _empresaReferencia = value;
            }
        }

        public virtual ObjectId SequenciaMovimentacaoReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _sequenciaMovimentacaoReferencia;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _sequenciaMovimentacaoReferencia = value;
            }
        }

        public virtual int TipoEmitente
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tipoEmitente;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _tipoEmitente = value;
            }
        }

        public virtual int TipoTransportador
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tipoTransportador;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _tipoTransportador = value;
            }
        }

        public virtual long Numero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _numero;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _numero = value;
            }
        }

        public virtual string Serie
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _serie;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _serie = value;
            }
        }

        public virtual string ChaveAcesso
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _chaveAcesso;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _chaveAcesso = value;
            }
        }

        public virtual UF UfInicial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ufInicial;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _ufInicial = value;
            }
        }

        public virtual UF UfFinal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ufFinal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _ufFinal = value;
            }
        }

        public virtual DateTime DataHoraEmissao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dataHoraEmissao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _dataHoraEmissao = value;
            }
        }

        public virtual DateTime DataHoraInicioViagem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dataHoraInicioViagem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _dataHoraInicioViagem = value;
            }
        }

        public virtual decimal ValorCarga
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _valorCarga;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _valorCarga = value;
            }
        }

        public virtual string UnidadePesoBruto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _unidadePesoBruto;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _unidadePesoBruto = value;
            }
        }

        public virtual decimal TotalPesoBruto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _totalPesoBruto;
            }
            // Unlike the other properties, this setter is public, so callers can change the gross
            // weight without passing through the constructor checks.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _totalPesoBruto = value;
            }
        }

        public virtual IEnumerable<string> LacresMdfe
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _lacresMdfe;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _lacresMdfe = value;
            }
        }

        public virtual IEnumerable<Municipio> MunicipiosCarregamento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _municipiosCarregamento;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _municipiosCarregamento = value;
            }
        }

        public virtual IEnumerable<Percurso> Percursos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _percursos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _percursos = value;
            }
        }

        public virtual IModal Modal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _modal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _modal = value;
            }
        }

        public virtual IEnumerable<Descarregamento> Descarregamentos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _descarregamentos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _descarregamentos = value;
            }
        }

        public virtual IEnumerable<Seguro> Seguros
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _seguros;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _seguros = value;
            }
        }

        public virtual string InformacoesAdicionais
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _informacoesAdicionais;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _informacoesAdicionais = value;
            }
        }

        public virtual string InformacoesComplementares
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _informacoesComplementares;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _informacoesComplementares = value;
            }
        }

        public virtual IEnumerable<string> DocumentosAutorizadosObterXml
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _documentosAutorizadosObterXml;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _documentosAutorizadosObterXml = value;
            }
        }

        public virtual IEnumerable<string> DocumentosReferenciados
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _documentosReferenciados;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _documentosReferenciados = value;
            }
        }

        public virtual SituacaoMovimentacao Situacao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _situacao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _situacao = value;
            }
        }

        public virtual ProdutoPredominante ProdutoPredominante
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _produtoPredominante;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _produtoPredominante = value;
            }
        }

        public virtual IEnumerable<PagamentoMdfe> PagamentosFrete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pagamentosFrete;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _pagamentosFrete = value;
            }
        }

        /// <summary>
        /// Filters PagamentosFrete on IsEvento and builds a new list on every read. Adding to the
        /// result does not change the stored payments.
        /// </summary>
        public virtual IEnumerable<PagamentoMdfe> PagamentosFreteEvento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return PagamentosFrete.Where(pagamento => pagamento.IsEvento).ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// The getter sorts by DataHora on each read and returns a query, not the list. The setter
        /// copies the incoming sequence into a new list.
        /// </summary>
        public virtual IEnumerable<Historico> Historicos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _historicos.OrderBy(x => x.DataHora);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _historicos = value.ToList();
            }
        }

        /// <summary>
        /// Takes the last entry by DataHora. Last throws InvalidOperationException when the history
        /// is empty.
        /// </summary>
        public virtual Historico Historico
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Historicos.Last();
            }
        }

        /// <summary>
        /// Returns this so calls can be chained. A number of zero or below is stored but not added
        /// to search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ManifestoEletronicoDocumentoFiscal SetarNumero(long numero)
        {
            Numero = numero;
            if (numero > 0)
                AdicionarInformacaoPesquisa(Numero.ToString());
            return this;
        }

        /// <summary>
        /// Modal must be a Rodoviario. Otherwise the as cast yields null and the call throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ManifestoEletronicoDocumentoFiscal AdicionarCondutor(Condutor condutor, string nomeUsuario)
        {
            (Modal as Rodoviario).AdicionarCondutor(condutor);

            // The entry carries the current Situacao, so the code comparison in
            // AdicionarHistoricoSemAlterarSituacao passes. A new entry is appended and the status
            // stays the same.
            AdicionarHistoricoSemAlterarSituacao(HistoricoFactory.Init().SetarNomeUsuario(nomeUsuario).SetarObservacao(string.Format("Condutor {0} adicionado", condutor.Nome))
                .SetarSituacaoMovimentacao(Situacao).Criar());
            return this;
        }

        /// <summary>
        /// Replaces the whole history with the given entries. A null or empty input returns early
        /// and leaves the existing history untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProcessarHistorico(IEnumerable<Historico> historicos)
        {
            var historicosLista = historicos.ToListEmptyWhenNull();

            if (!historicosLista.Any())
                return;

            // Needed for instances built by the parameterless constructor, where the list is still
            // null.
            if (_historicos.IsNull())
            {
                _historicos = new List<Historico>();
            }
            // Cleared before AddRange so the result is a replacement, not a merge with entries
            // already present.
            _historicos.Clear();

            _historicos.AddRange(historicosLista);
        }

        /// <summary>
        /// Each Validar method returns at once unless the entry's situation is its type. An entry
        /// whose situation matches none of the seven types, such as Aguardando, changes nothing.
        /// The given object is never stored; a new entry is built from its fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistorico(Historico historico)
        {
            ValidarTransmissao(historico);
            ValidarAutorizada(historico);
            ValidarRejeicao(historico);
            ValidarContingencia(historico);
            ValidarConcluido(historico);
            ValidarCancelada(historico);
            ValidarEncerramento(historico);
        }

        /// <summary>
        /// If the entry's situation code differs from the current one, it is silently dropped. Only
        /// situation, user, observation and the rejection-event flag are copied, so Xml, receipt
        /// and protocol are not kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistoricoSemAlterarSituacao(Historico historico)
        {
            if (Situacao.Codigo != historico.SituacaoMovimentacao.Codigo)
                return;

            SetarSituacaoMovimentacao(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao, null, 0, 0, null, historico is HistoricoRejeicaoEvento);
        }

        /// <summary>
        /// Closing is allowed only from Concluido. For example, from Autorizado the assertion
        /// fails, with the message using the lowercased current description.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarEncerramento(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Encerrado))
                return;

            AssertionConcern.AssertArgumentTrue(Situacao is Concluido, string.Format("{0} {1} não pode ser encerrado.", GetType().Name, Situacao.Descricao.ToLower()));


            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao);
        }

        /// <summary>
        /// Same gate as closing: cancelling is accepted only when the current status is Concluido.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarCancelada(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Cancelado))
                return;

            AssertionConcern.AssertArgumentTrue(Situacao is Concluido, string.Format("{0} {1} não pode ser cancelado.", GetType().Name, Situacao.Descricao.ToLower()));

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao);
        }

        /// <summary>
        /// A rejection is recorded from any current status, with no precondition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarRejeicao(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Rejeitado))
                return;

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao);
        }

        /// <summary>
        /// The entry must actually be a HistoricoTransmitido, or the explicit cast throws
        /// InvalidCastException. Receipt number and environment type are kept on the new entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarTransmissao(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Transmitido))
                return;

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao, null, ((HistoricoTransmitido)a).NumeroRecibo, ((HistoricoTransmitido)a).TipoAmbiente);
        }

        /// <summary>
        /// Xml and protocol number are kept on the new entry. ObterNumeroProtocolo later reads the
        /// protocol from the earliest authorized entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarAutorizada(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Autorizado))
                return;

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao, ((HistoricoAutorizado)a).Xml, 0, 0, ((HistoricoAutorizado)a).NumeroProtocolo);
        }

        /// <summary>
        /// Recording Concluido is what makes Cancelado and Encerrado acceptable afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarConcluido(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Concluido))
                return;

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao);
        }

        /// <summary>
        /// Contingency is recorded from any current status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarContingencia(Historico a)
        {
            if (!(a.SituacaoMovimentacao is Contingencia))
                return;

            SetarSituacaoMovimentacao(a.SituacaoMovimentacao, a.NomeUsuario, a.Observacao);
        }

        /// <summary>
        /// The only place that appends to the history. Situacao is taken from the built entry, not
        /// from the argument. Callers that need no Xml, receipt, environment or protocol rely on
        /// the null and zero defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetarSituacaoMovimentacao(SituacaoMovimentacao situacaoMovimentacao, string nomeUsuario, string observacao, string xml = null, long numeroRecibo = 0, int tipoAmbiente = 0, string numeroProtocolo = null, bool isRejeicaoEvento = false)
        {
            var historico = HistoricoFactory.Init().SetarSituacaoMovimentacao(situacaoMovimentacao).SetarNomeUsuario(nomeUsuario).SetarObservacao(observacao).SetarXml(xml).SetarNumeroRecibo(numeroRecibo).SetarTipoAmbiente(tipoAmbiente).SetarNumeroProtoloco(numeroProtocolo).RejeicaoEvento(isRejeicaoEvento).Criar();
            _historicos.Add(historico);
            Situacao = historico.SituacaoMovimentacao;
        }

        /// <summary>
        /// Lists the targets gated by ValidarCancelada and ValidarEncerramento, so it is non-empty
        /// only while Situacao is Concluido. A new list with new instances is built on each read.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();

                //Você só pode encerrar se tiver concluido.
                if (Situacao is Concluido)
                {
                    situacoes.AddRange(new List<SituacaoMovimentacao>() { new Cancelado(), new Encerrado() });
                }

                return situacoes;
            }
        }

        /// <summary>
        /// Returns the argument, not this. This instance must still be Aguardando, and the
        /// replacement receives this instance's history plus an Editado entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ManifestoEletronicoDocumentoFiscal Atualizar(ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, string nomeUsuario)
        {
            AssertionConcern.AssertArgumentTrue(Situacao is Aguardando, string.Format("{0} {1} {2}", GetType().Name, Situacao.Descricao, "não pode ser atualizado."));
            AssertionConcern.AssertArgumentNotNull(manifestoEletronicoDocumentoFiscal, string.Format(Messages.exception_NaoPodeSerNulo, "manifestoEletronicoDocumentoFiscal", GetType().Name));

            // Must come before the Editado entry, because ProcessarHistorico clears the target's
            // list. It discards the Incluído entry from the replacement's own constructor, and the
            // DataHora order of Historicos becomes the stored order.
            manifestoEletronicoDocumentoFiscal.ProcessarHistorico(Historicos);
            manifestoEletronicoDocumentoFiscal.SetarSituacaoMovimentacao(new Aguardando(), nomeUsuario, "Editado");

            return manifestoEletronicoDocumentoFiscal;
        }

        /// <summary>
        /// Every call adds the given key to search information, so setting two different keys
        /// registers both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
            AdicionarInformacaoPesquisa(chaveAcesso);
        }

        /// <summary>
        /// Returns null when the modal is of another type, instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Rodoviario ObterModalRodoviario()
        {
            return Modal as Rodoviario;
        }

        /// <summary>
        /// Sums the Cte-typed documents over all unloadings. For example, unloadings with 3 and 1
        /// such documents give 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ObterQuantidadeCTeRelacionados()
        {
            return Descarregamentos.Sum(descarregamento => descarregamento.DocumentosFiscaisDescarregamento.OfType<DocumentoFiscalDescarregamentoCte>().ToListEmptyWhenNull().Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ObterQuantidadeNFeRelacionadas()
        {
            // Same sum as the Cte count, but over Nfe-typed documents.
            return Descarregamentos.Sum(descarregamento => descarregamento.DocumentosFiscaisDescarregamento.OfType<DocumentoFiscalDescarregamentoNfe>().ToListEmptyWhenNull().Count);
        }

        /// <summary>
        /// Drops every entry for which IsExactlyObject&lt;HistoricoTransmitido&gt; holds, then
        /// takes the status from the last remaining entry in insertion order. If none remains,
        /// Situacao becomes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoverHistoricoTransmitido()
        {
            _historicos.RemoveAll(a => a.IsExactlyObject<HistoricoTransmitido>());

            Situacao = _historicos.LastOrDefault()?.SituacaoMovimentacao;
        }

        /// <summary>
        /// Uses the earliest authorized entry by DataHora. It throws when there is none or when its
        /// protocol number is null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ObterNumeroProtocolo()
        {
            var historicoAutorizado = Historicos.FirstOrDefault(historico => historico is HistoricoAutorizado) as HistoricoAutorizado;

            if (historicoAutorizado.IsNull() || string.IsNullOrEmpty(historicoAutorizado.NumeroProtocolo))
                throw new Exception("O MDF-e não possui número de protocolo");

            return historicoAutorizado.NumeroProtocolo;
        }

        /// <summary>
        /// Copies the current payments into a new list, appends one and reassigns the property. No
        /// history entry is recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarPagamento(PagamentoMdfe pagamentoMdfe, string nomeUsuario)
        {
            var pagamentos = PagamentosFrete.ToListEmptyWhenNull();
            pagamentos.Add(pagamentoMdfe);
            PagamentosFrete = pagamentos;
        }

        /// <summary>
        /// InformacoesComplementares must be non-null, since its Length is read.
        /// DocumentosReferenciados is joined with a trailing space after each item, for example "A
        /// B " for two items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ObterInformacoesComplementares()
        {
            // The 5000 limit is shared with the complementary text and one separating space. For
            // example, 999 characters of text leave a budget of 5000 - 1000 = 4000.
            var quantidadeMaximaInformadoDocumentosReferenciados = 5000 - (InformacoesComplementares.Length + 1);
            var novoDocumentosReferenciados = DocumentosReferenciados.Aggregate("", (current, documento) => current + documento + ' ');

            // With a 4000 budget and 4500 joined characters, the text is cut with CopiarTexto. If
            // that returns 4000 characters, removing 3 and appending "..." keeps 4000, so the
            // total stays at 999 + 1 + 4000 = 5000.
            if (novoDocumentosReferenciados.Length > quantidadeMaximaInformadoDocumentosReferenciados)
            {
                novoDocumentosReferenciados = HelperString.CopiarTexto(novoDocumentosReferenciados, Sentido.Esquerda, quantidadeMaximaInformadoDocumentosReferenciados);
                novoDocumentosReferenciados = novoDocumentosReferenciados.Remove(novoDocumentosReferenciados.Length - 3);
                novoDocumentosReferenciados = novoDocumentosReferenciados + "...";
            }
            // The single space here is the one counted by the +1 in the budget.
            return InformacoesComplementares.IsEmptyUseNull() + " " + novoDocumentosReferenciados;
        }
    }
}
