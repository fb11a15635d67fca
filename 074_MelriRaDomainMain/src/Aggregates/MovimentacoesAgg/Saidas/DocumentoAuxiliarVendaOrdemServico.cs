/*
 * Models a service-order auxiliary sales document on top of DocumentoAuxiliarVendaBase, adding the
 * attendance, technician, objects, animals, contract data and a separate service-order status
 * alongside the movement situation. The constructor validates and stores these fields and feeds
 * names and custom-field text into the search terms. AdicionarHistorico, Inutilizar and Devolver
 * call the base first and then turn the recorded situation into a matching service-order status.
 * SituacoesDisponiveis lists the next situations allowed from the current one. Fiscal-document
 * references are filled in later through the Setar methods and read back by the Efetivados flags.
 * IniciarFactory and Atualizar carry the state into copies and updates.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
    using MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Adds service-order data to the shared auxiliary document base; the status history, the
    /// allowed transitions and the fiscal-document tracking all live in this class.
    /// </summary>
    public class DocumentoAuxiliarVendaOrdemServico : DocumentoAuxiliarVendaBase, IMovimentacaoTecnico, IMovimentacaoFormaPagamento
    {
        #region Constructors

        /// <summary>
        /// Shared document fields go to the base constructor. This body then stores the
        /// service-order fields and adds search terms, so the base must be fully built before
        /// AdicionarInformacaoPesquisa runs.
        /// </summary>
        public DocumentoAuxiliarVendaOrdemServico(
            StatusDocumentoAuxiliarOrdemServico statusDocumentoAuxiliarOrdemServico,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal,
            long numero,
            DateTime dataHoraEmissao,
            PessoaHistorico pessoa,
            PessoaHistorico empresa,
            IEnumerable<IItemDocumentoAuxiliar> itens,
            decimal totalDescontoAplicado,
            decimal totalOutrasDespesas,
            string nomeUsuario,
            ModalidadeFrete modalidadeFrete,
            decimal totalSeguro,
            string observacao,
            DateTime dataHoraPrevisao,
            PessoaHistorico transportadora,
            Recebimento recebimento,
            PessoaHistorico vendedor,
            TabelaPreco tabelaPreco,
            Prioridade prioridade,
            DateTime dataHoraRecebimento,
            Atendimento atendimento,
            PessoaHistorico tecnico,
            IEnumerable<ObjetoMovimentacao> objetos,
            IEnumerable<AnimalMovimentacao> animais,
			bool origemMobile,
			bool origemPedirMenu,
			IEnumerable<Autorizacao> autorizacoes,
            TipoDavOs tipoDavOs,
            string dadosContrato,
            DateTime dataVencimentoContrato,
            bool imprimirPagamentoContrato,
            string observacaoDocumentoImportado,
            IndicadorPresencaComprador indicadorPresencaComprador,
            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas,
            FormaPagamento formaPagamento,
            bool ativo,
            TimeSpan versao,
            ObjectId id = default) : base(
                numero,
                dataHoraEmissao,
                pessoa,
                empresa,
                itens,
                totalDescontoAplicado,
                totalOutrasDespesas,
                nomeUsuario,
                modalidadeFrete,
                totalSeguro,
                observacao,
                dataHoraPrevisao,
                transportadora,
                recebimento,
                vendedor,
                tabelaPreco,
                prioridade,
				origemMobile,
				origemPedirMenu,
                autorizacoes,
                observacaoDocumentoImportado,
                indicadorOperacaoConsumidorFinal,
                indicadorPresencaComprador,
                ativo,
                versao,
                id)
        {
            // Atendimento is the only new argument rejected when null; tecnico, objetos, animais
            // and the contract fields may be null.
            AssertionConcern.AssertArgumentNotNull(atendimento, string.Format(Messages.exception_NaoPodeSerNulo, "Atendimento", this.GetType().Name));

            // Objects and animals are turned into lists once, and those lists serve both as the
            // stored properties and as the source of the search terms below.
            List<ObjetoMovimentacao> objetosNotNull = objetos.ToListEmptyWhenNull();
            List<AnimalMovimentacao> animaisNotNull = animais.ToListEmptyWhenNull();

            this.Atendimento = atendimento;
            this.Objetos = objetosNotNull;
            this.Animais = animaisNotNull;
            this.Tecnico = tecnico;
            this.DataHoraRecebimento = dataHoraRecebimento;
            this.StatusDocumentoAuxiliarOrdemServico = statusDocumentoAuxiliarOrdemServico;
            this.TipoDavOs = tipoDavOs;
            this.DadosContrato = dadosContrato;
            this.DataVencimentoContrato = dataVencimentoContrato;
            this.ImprimirPagamentoContrato = imprimirPagamentoContrato;
            this.MovimentacoesReferenciadas = movimentacoesReferenciadas.ToListEmptyWhenNull();
            this.FormaPagamento = formaPagamento;

            // The null-conditional stops the whole chain when there is no technician. Split() with
            // no arguments splits on whitespace, so a technician named "Ana Souza" adds "Ana" and
            // "Souza" as separate terms.
            this.AdicionarInformacaoPesquisa(this.Tecnico?.Nome.Split());

            if (animaisNotNull.Any())
            {
                // Animal names are added whole, not split, while the custom-field text on the next
                // line is split into single words.
                this.AdicionarInformacaoPesquisa(animaisNotNull.Select(x => x.AnimalNome));
                this.AdicionarInformacaoPesquisa(animaisNotNull.SelectMany(x => x.CamposPersonalizados.ToListEmptyWhenNull().SelectMany(i => i.InformacaoPesquisa.Split())));
            }

            if (objetosNotNull.Any())
            {
                // Each object adds its own Objeto.InformacoesPesquisa terms as they are, plus the
                // words of its custom fields.
                this.AdicionarInformacaoPesquisa(objetosNotNull.SelectMany(x => x.Objeto.InformacoesPesquisa));
                this.AdicionarInformacaoPesquisa(objetosNotNull.SelectMany(x => x.CamposPersonalizados.ToListEmptyWhenNull().SelectMany(i => i.InformacaoPesquisa.Split())));
            }
        }

        /// <summary>
        /// Sets none of this class's properties, so Objetos, Animais, Atendimento and the status
        /// stay at their defaults until assigned.
        /// </summary>
        public DocumentoAuxiliarVendaOrdemServico()
        {
        }

        #endregion Constructors

        #region Propriedades

        /// <summary>
        /// Every instance of this class reports the same movement type, whatever its data.
        /// </summary>
        public override TipoMovimentacao Tipo => TipoMovimentacao.IdentificacaoEncargoComprador;

        /// <summary>
        /// A TipoDavOs whose Codigo is 1 changes the transitions offered by SituacoesDisponiveis
        /// when the situation is Aguardando or Concluido.
        /// </summary>
        public virtual TipoDavOs TipoDavOs { get; protected set; }

        public virtual string DadosContrato { get; protected set; }

        public virtual DateTime DataVencimentoContrato { get; protected set; }

        public virtual bool ImprimirPagamentoContrato { get; protected set; }

        public virtual DateTime DataHoraRecebimento { get; protected set; }

        /// <summary>
        /// Looks for a Pronto entry first and falls back to a Concluido entry. Each is the first
        /// match in the order Historicos yields. If neither exists the result is DateTime.MinValue,
        /// not null. For example, with only a Concluido entry at 10:00 the result is 10:00.
        /// </summary>
        public virtual DateTime DataHoraTermino
        {
            get
            {
                Historico ultimoConcluido = Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Concluido>());
                Historico ultimoServicoPronto = Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Pronto>());

                DateTime? dataHoraTermino = ultimoServicoPronto != null
                    ? ultimoServicoPronto.DataHora as DateTime?
                    : (ultimoConcluido != null ? ultimoConcluido.DataHora as DateTime? : null);

                return dataHoraTermino.HasValue ? dataHoraTermino.GetValueOrDefault() : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Same pattern as DataHoraTermino, but an Entregue entry takes precedence and a Concluido
        /// entry is the fallback. With no matching entry it returns DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataHoraEntrega
        {
            get
            {
                Historico historicoConcluido = Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Concluido>());
                Historico historicoEntrega = Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Entregue>());

                DateTime? dataHoraEntrega = historicoEntrega != null
                    ? historicoEntrega.DataHora as DateTime?
                    : historicoConcluido != null ? historicoConcluido.DataHora as DateTime? : null;

                return dataHoraEntrega.HasValue ? dataHoraEntrega.GetValueOrDefault() : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Billing details are read from the observation of the first Concluido history entry, or
        /// string.Empty when none has been recorded.
        /// </summary>
        public virtual string DadosFaturamento
        {
            get
            {
                var faturamentoDoHistorico = Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Concluido>());

                if (faturamentoDoHistorico == null)
                    return string.Empty;

                return faturamentoDoHistorico.Observacao as string;
            }
        }

        /// <summary>
        /// <see cref="MelriRa.Infrastructure.Crosscutting.Model.Atendimentos.Atendimento"/>
        /// </summary>
        [IndexAttribute("Atendimento.Codigo")]
        public virtual Atendimento Atendimento { get; protected set; }

        /// <summary>
        /// <see cref="MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico"/>
        /// </summary>
        public virtual PessoaHistorico Tecnico { get; protected set; }

        /// <summary>
        /// Objetos referentes ao documento auxiliar de venda ordem de serviço
        /// </summary>
        public virtual IEnumerable<ObjetoMovimentacao> Objetos { get; protected set; }

        /// <summary>
        /// Held as the list built in the constructor, which also supplies the animal search terms.
        /// </summary>
        public virtual IEnumerable<AnimalMovimentacao> Animais { get; protected set; }


        /// <summary>
        /// Referência do documento fiscal de produtos.
        /// </summary>
        public virtual ObjectId DocumentoFiscalProdutoReferencia { get; protected set; }

        /// <summary>
        /// Referência para os documentos fiscais de serviço
        /// </summary>
        public virtual IEnumerable<ObjectId> DocumentosFiscaisServicoReferencia { get; protected set; }

        /// <summary>
        /// Referência para os documentos fiscais de serviço concluidos, comparados aos documentos fiscais de serviço para saber se as notas foram efetivadas.
        /// </summary>
        public virtual IEnumerable<ObjectId> DocumentosFiscaisServicoConcluidosReferencia { get; protected set; }

        /// <summary>
        /// Referencia para os Receber, irá utilizar em casos de mesclagem de pagamentos.
        /// </summary>
        public virtual IEnumerable<ObjectId> PagamentosMescladosReferencia { get; protected set; }

        /// <summary>
        /// Status para controle de fluxo da <see cref="MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs.StatusDocumentosAuxiliaresOrdensServicos"/> do documento auxiliar de venda ordem de serviço
        /// </summary>
        [IndexAttribute("StatusDocumentoAuxiliarOrdemServico.Status.Codigo")]
        public virtual StatusDocumentoAuxiliarOrdemServico StatusDocumentoAuxiliarOrdemServico { get; protected set; }

        /// <summary>
        /// Caso esse documento auxiliar tenha sido devolvido
        /// </summary>
        public virtual bool DevolvidoLocacao { get; set; }

        /// <summary>
        /// Stored through the same empty-when-null conversion used for objects and animals.
        /// </summary>
        public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }

        /// <summary>
        /// With a product fiscal reference set, the answer is always true. Without one, it is true
        /// when every product item is cancelled, which also holds when there are no product items
        /// because All is true on an empty sequence. Otherwise it is the DevolvidoLocacao flag that
        /// Devolver sets.
        /// </summary>
        public virtual bool ProdutosEfetivados
        {
            get
            {
                if (DocumentoFiscalProdutoReferencia.IsDefaultOrEmpty())
                {
                    return this.Itens.OfType<IItemProduto> ().All(a => a.Cancelado) ? true : DevolvidoLocacao; // Não tem nada para efetivar.
                }

                return true;
            }
        }

        /// <summary>
        /// True as soon as any service fiscal reference is stored; whether those documents are
        /// concluded is not checked here.
        /// </summary>
        public virtual bool ServicosEfetivados
        {
            get { return DocumentosFiscaisServicoReferencia.ToListEmptyWhenNull().Any(); }
        }

        /// <summary>
        /// Needs a product reference, at least one service reference, and as many concluded service
        /// references as service references. Only the counts are compared, not the ids. For
        /// example, 2 service refs with 1 concluded gives false, and with 2 concluded gives true.
        /// This check does not use ProdutosEfetivados, so cancelled products do not replace the
        /// product reference.
        /// </summary>
        public virtual bool NotasEfetivadas
        {
            get
            {
                return !DocumentoFiscalProdutoReferencia.IsDefaultOrEmpty() &&
                    DocumentosFiscaisServicoReferencia.ToListEmptyWhenNull().Count > 0 &&
                    DocumentosFiscaisServicoConcluidosReferencia.ToListEmptyWhenNull().Count == DocumentosFiscaisServicoReferencia.ToListEmptyWhenNull().Count;
            }
        }

        /// <summary>
        /// Any stored reference in PagamentosMescladosReferencia makes this true.
        /// </summary>
        public virtual bool PagamentosMesclados
        {
            get
            {
                return PagamentosMescladosReferencia.ToListEmptyWhenNull().Any();
            }
        }
        #endregion Propriedades

        #region Métodos
        public virtual void SetarDocumentoFiscalProdutoReferencia(ObjectId documentoFiscalReferencia)
        {
            DocumentoFiscalProdutoReferencia = documentoFiscalReferencia;
        }

        /// <summary>
        /// Replaces the whole service reference collection with the argument, and does not touch
        /// the concluded list.
        /// </summary>
        public virtual void SetarDocumentosFiscaisServicoReferencia(IEnumerable<ObjectId> documentosFiscaisReferencia)
        {
            DocumentosFiscaisServicoReferencia = documentosFiscaisReferencia;
        }

        /// <summary>
        /// Appends one concluded service id to the list. There is no duplicate check, so adding the
        /// same id twice counts twice in the NotasEfetivadas comparison.
        /// </summary>
        public virtual void SetarDocumentoFiscalServicoConcluido(ObjectId entityId)
        {
            var documentosConcluidos = DocumentosFiscaisServicoConcluidosReferencia.ToListEmptyWhenNull();

            documentosConcluidos.Add(entityId);

            DocumentosFiscaisServicoConcluidosReferencia = documentosConcluidos;

            // When no service references exist yet, the concluded list also becomes the service
            // reference list. The two counts then start out equal, so NotasEfetivadas depends only
            // on the product reference.
            if (ServicosEfetivados == false)
                DocumentosFiscaisServicoReferencia = documentosConcluidos;
        }

        /// <summary>
        /// Returns this so callers can chain further calls after setting the status.
        /// </summary>
        public virtual DocumentoAuxiliarVendaOrdemServico SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico statusDocumentoAuxiliarOrdemServico)
        {
            this.StatusDocumentoAuxiliarOrdemServico = statusDocumentoAuxiliarOrdemServico;
            return this;
        }

        /// <summary>
        /// The base records the entry first, then the situation is mapped to a status. A null
        /// current status counts as not blocking. The new status copies the entry's observation,
        /// time and user.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);

            // Pronto moves the status to servicoPronto unless it is already ServicoPronto or
            // Garantia. The early return skips the Concluido mapping below whenever the status was
            // changed here.
            if (historico.SituacaoMovimentacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Pronto>())
            {
                if ((StatusDocumentoAuxiliarOrdemServico == null || StatusDocumentoAuxiliarOrdemServico.Status.IsNot<Garantia>()) &&
                    (StatusDocumentoAuxiliarOrdemServico == null || StatusDocumentoAuxiliarOrdemServico.Status.IsNot<ServicoPronto>()))
                {
                    SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico.
                        Criar().
                        ComObservacao(historico.Observacao as string).
                        ComDataHora(historico.DataHora).
                        ComUsuario(historico.NomeUsuario).
                        ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.servicoPronto)));

                    return;
                }
            }

            // Concluido moves the status to finalizado unless it is already Finalizado, Garantia
            // or ProdutoDevolvido, so none of those three is overwritten.
            if (historico.SituacaoMovimentacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido>())
            {
                if ((StatusDocumentoAuxiliarOrdemServico == null || StatusDocumentoAuxiliarOrdemServico.Status.IsNot<Finalizado>()) &&
                    (StatusDocumentoAuxiliarOrdemServico == null || StatusDocumentoAuxiliarOrdemServico.Status.IsNot<Garantia>()) &&
                    (StatusDocumentoAuxiliarOrdemServico == null || StatusDocumentoAuxiliarOrdemServico.Status.IsNot<ProdutoDevolvido>()))
                {
                    SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico.
                        Criar().
                        ComObservacao(historico.Observacao as string).
                        ComDataHora(historico.DataHora).
                        ComUsuario(historico.NomeUsuario).
                        ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.finalizado)));
                }
            }
        }
        /// <summary>
        /// The status changes only when the entry's situation is Inutilizado. Any other entry
        /// passed here goes to the base alone.
        /// </summary>
        public override void Inutilizar(Historico historico)
        {
            base.Inutilizar(historico);

            if (historico.SituacaoMovimentacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado>())
            {
                SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico.
                    Criar().
                    ComObservacao(historico.Observacao as string).
                    ComDataHora(historico.DataHora).
                    ComUsuario(historico.NomeUsuario).
                    ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.inutilizado)));
            }
        }

        /// <summary>
        /// Besides setting the devolvido status, this sets DevolvidoLocacao, which makes
        /// ProdutosEfetivados true even without a product fiscal reference.
        /// </summary>
        public override void Devolver(Historico historico)
        {
            base.Devolver(historico);

            if (historico.SituacaoMovimentacao.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Devolvido>())
            {
                SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServico.
                    Criar().
                    ComObservacao(historico.Observacao as string).
                    ComDataHora(historico.DataHora).
                    ComUsuario(historico.NomeUsuario).
                    ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.devolvido)));

                this.DevolvidoLocacao = true;
            }
        }
        #endregion

        #region MétodosVirtuais

        /// <summary>
        /// Builds a new list on each read. Situations not handled below, and Concluido when
        /// TipoDavOs code is not 1, yield an empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();

                if (Situacao.Is<Aguardando>())
                {
                    // Aguardando with TipoDavOs code 1 returns here with Inutilizado and
                    // Devolvido, so the general Aguardando branch below, which offers Pronto, is
                    // never reached for that type.
                    if (((CodigoDescricao)TipoDavOs)?.Codigo == 1)
                    {
                        situacoes.AddRange(new SituacaoMovimentacao[] { new Inutilizado(), new Devolvido() });
                        return situacoes;
                    }
                }

                // From Entregue only Inutilizado is offered; Pronto adds Entregue, and Aguardando
                // adds Pronto.
                if (Situacao.Is<Entregue>())
                {
                    situacoes.AddRange(new SituacaoMovimentacao[] { new Inutilizado() });
                }
                else if (Situacao.Is<Pronto>())
                {
                    situacoes.AddRange(new SituacaoMovimentacao[] { new Inutilizado(), new Entregue() });
                }
                else if (Situacao.Is<Aguardando>())
                {
                    situacoes.AddRange(new SituacaoMovimentacao[] { new Inutilizado(), new Pronto() });
                }
                else if (Situacao.Is<Concluido>())
                {
                    if (((CodigoDescricao)TipoDavOs)?.Codigo == 1)
                    {
                        // A missing status or status object gives null here, and null still allows
                        // Devolvido. Only a status already at devolvido blocks offering it again.
                        int? status = StatusDocumentoAuxiliarOrdemServico?.Status?.Codigo;
                        if (status == null ||
                            status != StatusDocumentosAuxiliaresOrdensServicos.devolvido)
                        {
                            situacoes.AddRange(new SituacaoMovimentacao[] { new Devolvido() });
                        }
                    }
                }

                return situacoes;
            }
        }

        #endregion MétodosVirtuais

        #region Métodos auxiliares privados.

        /// <summary>
        /// Copies the service-order fields into the factory for a new movement. The status is not
        /// copied as is: it is reset to pendente with the current time and the given user. It keeps
        /// only the current status observation, or an empty string when there is no status.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return ((MovimentacaoFactory)base.IniciarFactory(nomeUsuario).
                SetarAtendimento(this.Atendimento).
                SetarObjetos(this.Objetos).
                SetarAnimais(this.Animais).
                SetarTecnico(this.Tecnico).
                SetarStatusDocumentoAuxiliarOrdemServico(
                    StatusDocumentoAuxiliarOrdemServico.
                        Criar().
                        ComObservacao(this.StatusDocumentoAuxiliarOrdemServico?.Observacao.ToStringEmptyWhenNull()).
                        ComDataHora(DateTime.Now).
                        ComUsuario(nomeUsuario).
                        ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(StatusDocumentosAuxiliaresOrdensServicos.pendente)))).
                SetarTipoDavOs(this.TipoDavOs).
                SetarDadosContrato(this.DadosContrato).
                SetarDataVencimentoContrato(this.DataVencimentoContrato).
                SetarImprimirPagamentoContrato(this.ImprimirPagamentoContrato);
        }

        /// <summary>
        /// Before delegating to the base update, this records a history entry whenever the status
        /// observation or status code differs between the two documents. Both statuses must be
        /// non-null for the comparison to run.
        /// </summary>
        public override Movimentacao Atualizar(Movimentacao movimentacao, string nomeUsuario)
        {
            #region Registra no histórico a alteração do status sem alterar a situação

            var entityCompare = movimentacao as DocumentoAuxiliarVendaOrdemServico;

            if (entityCompare.StatusDocumentoAuxiliarOrdemServico.IsNotNull() && this.StatusDocumentoAuxiliarOrdemServico.IsNotNull())
            {
                if (entityCompare.StatusDocumentoAuxiliarOrdemServico.Observacao != this.StatusDocumentoAuxiliarOrdemServico.Observacao ||
                    (entityCompare.StatusDocumentoAuxiliarOrdemServico.Status as TipoStatusDocumentoAuxiliarOrdemServico).Codigo !=
                    (this.StatusDocumentoAuxiliarOrdemServico.Status as TipoStatusDocumentoAuxiliarOrdemServico).Codigo)
                {
                    // The entry text is this document's status description, plus " - " and its
                    // observation when that is not empty. For example, description "Pronto" and
                    // observation "aguardando peça" give "Pronto - aguardando peça".
                    var situacao = (this.StatusDocumentoAuxiliarOrdemServico.Status as TipoStatusDocumentoAuxiliarOrdemServico).Descricao;

                    if (string.IsNullOrEmpty(this.StatusDocumentoAuxiliarOrdemServico.Observacao) == false)
                    {
                        situacao += string.Format(" - {0}", this.StatusDocumentoAuxiliarOrdemServico.Observacao);
                    }

                    // The entry reuses this.Situacao, so only the history grows and the movement
                    // situation stays the same.
                    this.AdicionarHistoricoSemAlterarSituacao(
                        HistoricoFactory.Init()
                            .SetarObservacao(situacao)
                            .SetarNomeUsuario(nomeUsuario)
                            .SetarSituacaoMovimentacao(this.Situacao)
                            .Criar());
                }
            }

            #endregion Registra no histórico a alteração do status sem alterar a situação

            // The base update runs after the status entry is added, so that entry is already in
            // Historicos when the base proceeds.
            return base.Atualizar(movimentacao, nomeUsuario);
        }

        /// <summary>
        /// Once this is null, ServicosEfetivados and NotasEfetivadas report false. The next
        /// SetarDocumentoFiscalServicoConcluido then seeds the service list from the concluded
        /// list.
        /// </summary>
        public override void RemoverDocumentosFiscaisServicoReferencia()
        {
            DocumentosFiscaisServicoReferencia = null;
        }

        public override void RemoverDocumentoFiscalProdutoReferencia()
        {
            DocumentoFiscalProdutoReferencia = ObjectId.Empty;
        }

        /// <summary>
        /// Assigned in the constructor; the protected setter limits later changes to this class and
        /// derived types.
        /// </summary>
        public virtual FormaPagamento FormaPagamento { get; protected set; }
        #endregion
    }
}
