/*
 * Models a purchase quotation that holds items, participating suppliers, tally results, a status
 * history and the purchase orders raised from it, and moves it through a status workflow. Every
 * status change goes through alterarSituacao, which swaps the Situacao object and appends a
 * HistoricoCotacao, so the history follows the transitions. Abrir, Apurar, Reabrir, Fechar and
 * Cancelar each check the current Situacao before moving on, and item and supplier edits are gated
 * the same way. Suppliers answer by participant id or by access token while the status accepts
 * proposals, and each answer is checked against the quotation's own items. Atualizar copies
 * editable fields from another instance after a version check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Instances are stored in the "Cotacoes" collection and identified by MongoDB ObjectId values
    /// passed to the Entity base.
    /// </summary>
    [CollectionName("Cotacoes")]
    public class Cotacao : Entity
    {
        #region Propriedades de instância

        /// <summary>
        /// The five private lists below are the mutable state behind the public read-only
        /// collections, and the methods in this class change them directly.
        /// </summary>
        private IList<ItemCotacao> ItensReferencia { get; set; }

        private IList<ParticipanteCotacao> ParticipantesReferencia { get; set; }

        private IList<ApuracaoItem> ApuracoesReferencia { get; set; }

        private IList<HistoricoCotacao> HistoricosReferencia { get; set; }

        private IList<PedidoCompraGerado> PedidosCompraGeradosReferencia { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Only the description and company are validated here; number, dates, CPF/CNPJ and user
        /// name are stored as given.
        /// </summary>
        public Cotacao(long numero, string descricao, DateTime dataHoraEmissao,
                       DateTime dataLimiteResposta, ObjectId empresaReferencia,
                       string cpfCnpjEmitente, string nomeUsuario,
                       IEnumerable<ItemCotacao> itens,
                       IEnumerable<ParticipanteCotacao> participantes,
                       SituacaoCotacao situacao = null,
                       IEnumerable<ApuracaoItem> apuracoes = null,
                       IEnumerable<HistoricoCotacao> historicos = null,
                       string observacao = null,
                       IEnumerable<PedidoCompraGerado> pedidosCompraGerados = null,
                       bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // The collection setters below only replace a list when given a non-null value. These
            // defaults therefore keep every backing list non-null even when a setter skips its
            // assignment.
            ItensReferencia = new List<ItemCotacao>();
            ParticipantesReferencia = new List<ParticipanteCotacao>();
            ApuracoesReferencia = new List<ApuracaoItem>();
            HistoricosReferencia = new List<HistoricoCotacao>();
            PedidosCompraGeradosReferencia = new List<PedidoCompraGerado>();

            AssertionConcern.AssertArgumentNotEmpty(descricao, "A descrição da cotação não foi informada.");
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), "A empresa da cotação não foi informada.");

            Numero = numero;
            Descricao = descricao;
            // An unset emission date (new DateTime(), i.e. DateTime.MinValue) is replaced by the
            // current local time, and any other value is kept.
            DataHoraEmissao = dataHoraEmissao == new DateTime() ? DateTime.Now : dataHoraEmissao;
            DataLimiteResposta = dataLimiteResposta;
            EmpresaReferencia = empresaReferencia;
            CpfCnpjEmitente = cpfCnpjEmitente;
            NomeUsuario = nomeUsuario;
            Observacao = observacao;
            // A quotation created without a status starts in EmElaboracao, the only status from
            // which Abrir is allowed.
            Situacao = situacao ?? new EmElaboracao();
            Itens = itens.ToListEmptyWhenNull();
            Participantes = participantes.ToListEmptyWhenNull();
            Apuracoes = apuracoes.ToListEmptyWhenNull();
            Historicos = historicos.ToListEmptyWhenNull();
            PedidosCompraGerados = pedidosCompraGerados.ToListEmptyWhenNull();

            // The search terms are the number, each whitespace-separated word of the description
            // (Split() with no arguments), and every supplier name. They are added after
            // Participantes is assigned, so the supplier names come from the list just stored.
            AdicionarInformacaoPesquisa(Numero.ToString());
            AdicionarInformacaoPesquisa(Descricao.Split());
            AdicionarInformacaoPesquisa(ParticipantesReferencia.Select(x => x.Fornecedor.Nome));
        }

        /// <summary>
        /// Creates an instance without the main constructor's checks or defaults. The backing lists
        /// and Situacao stay unassigned until set through the protected setters.
        /// </summary>
        public Cotacao()
        {
        }

        #endregion

        #region Propriedades

        public virtual long Numero { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual DateTime DataHoraEmissao { get; protected set; }

        public virtual DateTime DataLimiteResposta { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string CpfCnpjEmitente { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual SituacaoCotacao Situacao { get; protected set; }

        /// <summary>
        /// All five collection properties share this pattern: the getter passes the backing list
        /// through ToListEmptyWhenNull, and the setter ignores null, so assigning null keeps the
        /// current list.
        /// </summary>
        public virtual IReadOnlyCollection<ItemCotacao> Itens
        {
            get => ItensReferencia.ToListEmptyWhenNull();
            protected set
            {
                if (value.IsNotNull())
                    ItensReferencia = value.ToListEmptyWhenNull();
            }
        }

        public virtual IReadOnlyCollection<ParticipanteCotacao> Participantes
        {
            get => ParticipantesReferencia.ToListEmptyWhenNull();
            protected set
            {
                if (value.IsNotNull())
                    ParticipantesReferencia = value.ToListEmptyWhenNull();
            }
        }

        public virtual IReadOnlyCollection<ApuracaoItem> Apuracoes
        {
            get => ApuracoesReferencia.ToListEmptyWhenNull();
            protected set
            {
                if (value.IsNotNull())
                    ApuracoesReferencia = value.ToListEmptyWhenNull();
            }
        }

        public virtual IReadOnlyCollection<HistoricoCotacao> Historicos
        {
            get => HistoricosReferencia.ToListEmptyWhenNull();
            protected set
            {
                if (value.IsNotNull())
                    HistoricosReferencia = value.ToListEmptyWhenNull();
            }
        }

        public virtual IReadOnlyCollection<PedidoCompraGerado> PedidosCompraGerados
        {
            get => PedidosCompraGeradosReferencia.ToListEmptyWhenNull();
            protected set
            {
                if (value.IsNotNull())
                    PedidosCompraGeradosReferencia = value.ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// True when at least one item reports IsItemLivre.
        /// </summary>
        public virtual bool PossuiItemLivre => ItensReferencia.Any(x => x.IsItemLivre);

        /// <summary>
        /// These three flags test marker interfaces on the current status object. Which statuses
        /// receive proposals, count as in progress or count as concluded is decided by the
        /// SituacaoCotacao types, not here.
        /// </summary>
        public virtual bool RecebeProposta => Situacao.Is<IRecebeProposta>();

        public virtual bool EmAndamento => Situacao.Is<ICotacaoEmAndamento>();

        public virtual bool Concluida => Situacao.Is<ICotacaoConcluida>();

        /// <summary>
        /// Quantidade de fornecedores que já enviaram proposta.
        /// </summary>
        public virtual int QuantidadeRespondidos => ParticipantesReferencia.Count(x => x.Respondeu);

        /// <summary>
        /// Indica se o prazo de resposta já foi encerrado.
        /// </summary>
        public virtual bool PrazoEncerrado => DateTime.Now.Date > DataLimiteResposta.Date;

        /// <summary>
        /// Lists the statuses reachable from the current one: EmElaboracao offers Aberta and
        /// Cancelada, Aberta offers Apurada and Cancelada, and Apurada offers Fechada, Aberta and
        /// Cancelada. Any other status gives an empty list. The transition methods enforce their
        /// own checks and do not read this list.
        /// </summary>
        public virtual IEnumerable<SituacaoCotacao> SituacoesDisponiveis
        {
            get
            {
                List<SituacaoCotacao> list = new List<SituacaoCotacao>();

                if (Situacao.Is<EmElaboracao>())
                    list.AddRange(new SituacaoCotacao[] { new Aberta(), new Cancelada() });

                if (Situacao.Is<Aberta>())
                    list.AddRange(new SituacaoCotacao[] { new Apurada(), new Cancelada() });

                if (Situacao.Is<Apurada>())
                    list.AddRange(new SituacaoCotacao[] { new Fechada(), new Aberta(), new Cancelada() });

                return list;
            }
        }

        #endregion

        #region Regras de negócio

        /// <summary>
        /// Abre a cotação. Só é permitido enquanto a cotação está em elaboração e 
        /// com pelo menos um item e um fornecedor informados.
        /// </summary>
        public virtual void Abrir(string nomeUsuario, string observacao = null)
        {
            // The status is checked first, so a quotation in the wrong status is rejected with its
            // lowercased status description before the item and supplier checks run.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<EmElaboracao>(), $"A cotação {Situacao.Descricao.ToLower()} não pode ser aberta.");
            AssertionConcern.AssertArgumentTrue(ItensReferencia.Any(), "Informe ao menos um item antes de abrir a cotação.");
            AssertionConcern.AssertArgumentTrue(ParticipantesReferencia.Any(), "Informe ao menos um fornecedor antes de abrir a cotação.");

            alterarSituacao(new Aberta(), nomeUsuario, observacao);
        }

        /// <summary>
        /// Apura os itens da cotação. Após a apuração
        /// os fornecedores sem resposta têm o prazo de resposta encerrado.
        /// </summary>
        public virtual void Apurar(IEnumerable<ApuracaoItem> apuracoes, string nomeUsuario, string observacao = null)
        {
            // Tallying needs at least one participant whose Respondeu is true, as counted by
            // QuantidadeRespondidos.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aberta>(), $"A cotação {Situacao.Descricao.ToLower()} não pode ser apurada.");
            AssertionConcern.AssertArgumentTrue(QuantidadeRespondidos > 0, "Nenhum fornecedor respondeu esta cotação.");

            // The given tally results replace any earlier ones rather than being merged with them.
            Apuracoes = apuracoes.ToListEmptyWhenNull();

            // MarcarSemResposta is called on every participant, including those who responded,
            // before the status moves to Apurada. What the call does for each participant is
            // decided by ParticipanteCotacao.
            EncerrarPrazoDosSemResposta();
            alterarSituacao(new Apurada(), nomeUsuario, observacao);
        }

        /// <summary>
        /// Reabre uma cotação apurada, descartando os resultados da apuração.
        /// </summary>
        public virtual void Reabrir(string nomeUsuario, string observacao = null)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Apurada>(), $"A cotação {Situacao.Descricao.ToLower()} não pode ser reaberta.");

            // Discarding the tally results means Fechar, which requires a winner in the results,
            // cannot succeed until the quotation is tallied again.
            ApuracoesReferencia = new List<ApuracaoItem>();

            alterarSituacao(new Aberta(), nomeUsuario, observacao);
        }

        /// <summary>
        /// Fecha a cotação de uma apuração, podendo registrar os pedidos de compra gerados.
        /// </summary>
        public virtual void Fechar(string nomeUsuario, string observacao = null, IEnumerable<PedidoCompraGerado> pedidosGerados = null)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Apurada>(), $"A cotação {Situacao.Descricao.ToLower()} não pode ser fechada.");
            // At least one tally result must have PossuiVencedor set; tally results without any
            // winner block closing.
            AssertionConcern.AssertArgumentTrue(ApuracoesReferencia.Any(x => x.PossuiVencedor), "Nenhum item da cotação possui fornecedor vencedor.");

            var pedidos = pedidosGerados.ToListEmptyWhenNull();

            // The order list is replaced only when non-empty orders are given. A null or empty
            // argument keeps any orders already registered.
            if (pedidos.Any())
                PedidosCompraGeradosReferencia = pedidos;

            alterarSituacao(new Fechada(), nomeUsuario, observacao);
        }

        /// <summary>
        /// Registra os pedidos de compra gerados a partir de uma cotação já fechada.
        /// </summary>
        public virtual void RegistrarPedidosCompraGerados(IEnumerable<PedidoCompraGerado> pedidosGerados, string nomeUsuario, string observacao = null)
        {
            // Orders can be appended only after closing. Unlike Fechar, the existing list is
            // extended, not replaced.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Fechada>(),
                                                $"A cotação {Situacao.Descricao.ToLower()} não permite gerar pedidos de compra.");

            var pedidos = pedidosGerados.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentTrue(pedidos.Any(), "Nenhum pedido de compra gerado foi informado.");

            foreach (var pedido in pedidos)
                PedidosCompraGeradosReferencia.Add(pedido);

            // A history entry is added with the unchanged status, so the registration is recorded
            // without a status transition.
            HistoricosReferencia.Add(new HistoricoCotacao(Situacao, nomeUsuario, observacao));
        }

        /// <summary>
        /// Cancela a cotação. Uma cotação fechada não pode ser cancelada.
        /// </summary>
        public virtual void Cancelar(string nomeUsuario, string observacao = null)
        {
            // The check passes only while the status is in progress. When it fails, the message
            // depends on whether the status is Fechada; any other failing status is reported as
            // already cancelled.
            AssertionConcern.AssertArgumentTrue(EmAndamento, Situacao.Is<Fechada>() ? "A cotação já foi fechada e não pode ser cancelada." : "A cotação já foi cancelada.");

            alterarSituacao(new Cancelada(), nomeUsuario, observacao);
        }

        #endregion

        #region Regras de negócio dos itens

        public virtual void AdicionarItem(ItemCotacao item)
        {
            AssertionConcern.AssertArgumentNotNull(item, "O item da cotação não foi informado.");
            // Items can change only during elaboration, while suppliers can still be added later
            // (see AdicionarParticipante).
            AssertionConcern.AssertArgumentTrue(Situacao.Is<EmElaboracao>(), "Os itens só podem ser alterados enquanto a cotação está em elaboração.");

            ItensReferencia.Add(item);
        }

        public virtual void RemoverItem(ObjectId itemReferencia)
        {
            // The status is checked before the lookup, so even an unknown id is rejected outside
            // elaboration.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<EmElaboracao>(), "Os itens só podem ser alterados enquanto a cotação está em elaboração.");

            var item = ItensReferencia.FirstOrDefault(x => x.Id.Equals(itemReferencia));

            // An id that matches no item is ignored silently instead of raising an error.
            if (HelperObject.IsNull(item))
                return;

            ItensReferencia.Remove(item);
        }

        #endregion

        #region Regras de negócio dos fornecedores participantes

        public virtual void AdicionarParticipante(ParticipanteCotacao participante)
        {
            AssertionConcern.AssertArgumentNotNull(participante, "O fornecedor participante não foi informado.");
            // Suppliers can be added at any in-progress status, not only during elaboration.
            AssertionConcern.AssertArgumentTrue(EmAndamento, "Não é possível adicionar fornecedores a uma cotação concluída.");
            // Duplicates are detected by the supplier's PessoaReferencia, not by participant id.
            // Adding the same supplier twice fails even when the participant objects differ.
            AssertionConcern.AssertArgumentFalse(ParticipantesReferencia.Any(x => x.Fornecedor.PessoaReferencia.Equals(participante.Fornecedor.PessoaReferencia)),
                                                 $"O fornecedor {participante.Fornecedor.Nome} já participa desta cotação.");

            ParticipantesReferencia.Add(participante);

            // The supplier name joins the search terms, matching what the constructor does for the
            // initial participants.
            AdicionarInformacaoPesquisa(participante.Fornecedor.Nome);
        }

        public virtual void RemoverParticipante(ObjectId participanteReferencia)
        {
            // Removing a supplier is limited to elaboration, which is narrower than the rule for
            // adding one. An unknown id is ignored below.
            AssertionConcern.AssertArgumentTrue(Situacao.Is<EmElaboracao>(), "Os fornecedores só podem ser removidos enquanto a cotação está em elaboração.");

            var participante = ParticipantesReferencia.FirstOrDefault(x => x.Id.Equals(participanteReferencia));

            if (HelperObject.IsNull(participante))
                return;

            ParticipantesReferencia.Remove(participante);
        }

        public virtual ParticipanteCotacao ObterParticipante(ObjectId participanteReferencia)
        {
            // Returns null when no participant has this id. Callers such as RegistrarResposta
            // assert on that.
            return ParticipantesReferencia.FirstOrDefault(x => x.Id.Equals(participanteReferencia));
        }

        public virtual ParticipanteCotacao ObterParticipantePorToken(string token)
        {
            // A null, empty or whitespace-only token returns null without scanning the
            // participants.
            if (string.IsNullOrWhiteSpace(token))
                return null;

            // The comparison is ordinal and therefore case-sensitive: "abc" does not match "ABC".
            return ParticipantesReferencia.FirstOrDefault(x => x.TokenAcesso.Valor.Equals(token, StringComparison.Ordinal));
        }

        /// <summary>
        /// Obtém o item da cotação pela sua referência.
        /// </summary>
        public virtual ItemCotacao ObterItem(ObjectId itemReferencia)
        {
            // Returns null when the id is not among the items. ObterQuantidadeDoItem and
            // VincularProdutoItem depend on that.
            return ItensReferencia.FirstOrDefault(x => x.Id.Equals(itemReferencia));
        }

        /// <summary>
        /// Obtém a quantidade do item informado, ou zero quando o item não pertence à cotação.
        /// </summary>
        public virtual decimal ObterQuantidadeDoItem(ObjectId itemReferencia)
        {
            // For example, an item with Quantidade 12.5 returns 12.5, and an id outside the
            // quotation returns 0 instead of throwing.
            var item = ObterItem(itemReferencia);

            if (HelperObject.IsNotNull(item))
                return item.Quantidade;

            return decimal.Zero;
        }

        /// <summary>
        /// Vincula os dados do produto/serviço e suas grades a um item da cotação.
        /// </summary>
        public virtual void VincularProdutoItem(ObjectId itemReferencia, ObjectId produtoServicoEmpresaReferencia,
                                                string codigoInterno, string codigoBarras, string unidadeMedida,
                                                string marca, IEnumerable<GradeItemCotacao> grades = null)
        {
            // Linking products is allowed at any in-progress status, unlike item edits, which are
            // limited to elaboration.
            AssertionConcern.AssertArgumentTrue(EmAndamento, $"A cotação {Situacao.Descricao.ToLower()} não permite vincular produtos.");

            var item = ObterItem(itemReferencia);

            // An unknown item id raises an error here instead of being ignored as in RemoverItem.
            AssertionConcern.AssertArgumentTrue(HelperObject.IsNotNull(item), "O item informado não pertence a esta cotação.");

            // The product data and grades are applied by the item itself. This method only checks
            // the status and that the item belongs to the quotation.
            item.VincularProduto(produtoServicoEmpresaReferencia, codigoInterno, codigoBarras, unidadeMedida, marca, grades);
        }

        /// <summary>
        /// Registra a resposta (proposta ou recusa) de um fornecedor participante.
        /// </summary>
        public virtual void RegistrarResposta(ObjectId participanteReferencia, RespostaCotacao resposta)
        {
            // The status must accept proposals. The participant check and the check against the
            // quotation's items then run before the participant records the answer.
            AssertionConcern.AssertArgumentTrue(RecebeProposta, $"A cotação {Situacao.Descricao.ToLower()} não aceita novas propostas.");

            var participante = ObterParticipante(participanteReferencia);

            AssertionConcern.AssertArgumentTrue(participante.IsNotNull(), "O fornecedor informado não participa desta cotação.");

            validarRespostaInformada(resposta);

            participante.RegistrarResposta(resposta);
        }

        /// <summary>
        /// Registra a resposta de um fornecedor através do seu token de acesso.
        /// </summary>
        public virtual void RegistrarRespostaPorToken(string token, RespostaCotacao resposta)
        {
            // This follows the same order of checks as RegistrarResposta, but it finds the
            // participant by access token. A blank token fails the participant check.
            AssertionConcern.AssertArgumentTrue(RecebeProposta, $"A cotação {Situacao.Descricao.ToLower()} não aceita novas propostas.");

            var participante = ObterParticipantePorToken(token);

            AssertionConcern.AssertArgumentTrue(participante.IsNotNull(), "O token informado não corresponde a nenhum fornecedor desta cotação.");

            validarRespostaInformada(resposta);

            participante.RegistrarResposta(resposta);
        }

        /// <summary>
        /// Encerra o prazo de resposta dos fornecedores que ainda não responderam a cotação.
        /// </summary>
        public virtual void EncerrarPrazoDosSemResposta()
        {
            // This runs on every participant without checking the status. Apurar calls it before
            // switching to Apurada.
            foreach (var participante in ParticipantesReferencia)
                participante.MarcarSemResposta();
        }

        private void validarRespostaInformada(RespostaCotacao resposta)
        {
            AssertionConcern.AssertArgumentNotNull(resposta, "A resposta do fornecedor não foi informada.");

            // The ids of the quotation's items are collected once, so each proposal is checked
            // against the same list.
            var itensDaCotacao = ItensReferencia.Select(x => x.Id).ToList();

            // A single proposal for a foreign item rejects the whole answer. With items {A, B},
            // proposals for A and C fail because C is not listed, while an answer with no
            // proposals passes.
            AssertionConcern.AssertArgumentFalse(resposta.Propostas.FirstOrDefault(x => !itensDaCotacao.Contains(x.ItemCotacaoReferencia)).IsNotNull(),
                                                 "A resposta contém itens que não pertencem a esta cotação.");
        }

        #endregion

        #region Métodos de apoio

        private void alterarSituacao(SituacaoCotacao situacao, string nomeUsuario, string observacao)
        {
            // The status is set before the history entry is built, so each entry records the
            // status being entered.
            Situacao = situacao;

            HistoricosReferencia.Add(new HistoricoCotacao(Situacao, nomeUsuario, observacao));
        }

        #endregion

        #region Sobrecargas

        /// <summary>
        /// Fields are copied from the given instance into this one, which is returned. The caller's
        /// nomeUsuario is stored, not the user recorded on the other instance.
        /// </summary>
        public virtual Cotacao Atualizar(Cotacao cotacao, string nomeUsuario)
        {
            AssertionConcern.AssertArgumentNotNull(cotacao, "A cotação não foi informada.");
            // Edits are allowed only in progress, and TestarVersao in the base entity checks the
            // given instance's version before any field is copied.
            AssertionConcern.AssertArgumentTrue(EmAndamento, $"A cotação {Situacao.Descricao.ToLower()} não pode ser alterada.");

            TestarVersao(cotacao);

            Descricao = cotacao.Descricao;
            DataLimiteResposta = cotacao.DataLimiteResposta;
            Observacao = cotacao.Observacao;
            NomeUsuario = nomeUsuario;

            // Itens e fornecedores só podem ser alterados enquanto a cotação está em elaboração
            if (Situacao.Is<EmElaboracao>())
            {
                Itens = cotacao.Itens;
                Participantes = cotacao.Participantes;
            }

            // The version is refreshed after the field copies.
            AtualizarVersao(new TimeSpan());

            return this;
        }

        #endregion
    }
}
