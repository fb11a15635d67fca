/*
 * Holds one lodging record, stored in the "Hospedagens" collection, with its guests, room, stay
 * and forecast dates, daily prices, history, consumed products and sale items. The full
 * constructor checks that the company reference is set, copies the given values, stores the items
 * through AdicionarItens and registers search terms for guest names, room, plate and sequence
 * number. Items are read back through Itens, which can stamp every item as a sale before returning
 * them. Adicionar and Atualizar only raise domain events carrying this instance, so whatever they
 * trigger happens in the event handlers.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Domain.Core;
    using Infrastructure.Data.Core.Interfaces;
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Domain.Main.Events.CadastrosEv;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.Attribute;
    using Domain.Core.Events;
    using Infrastructure.Crosscutting.Enum;
    using Motivos;
    using MeiosTransporte;

    /// <summary>
    /// Hospedagem
    /// </summary>
    [CollectionNameAttribute("Hospedagens")]
    public class Hospedagem : MelriRa.Domain.Core.Entity, IEntityEmpresa
    {
        /// <summary>
        /// Builds a complete lodging from explicit values; hospedes must be non-null, and so must
        /// each guest's PessoaNome, because the search-term step at the end enumerates them and
        /// splits every name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Hospedagem(ObjectId empresaReferencia, int numeroSequenciaNumeracao, IEnumerable<ClienteComanda> hospedes, int quarto, string agrupamentoReferencia, DateTime dataInicialHospedagem, DateTime dataFinalHospedagem, DateTime previsaoCheckIn, DateTime previsaoCheckOut, IEnumerable<PeriodoPrecoHospedagem> valoresDiaria, string observacao, string placaVeiculo, SituacaoQuarto situacaoQuarto, long davOsGerado, string davOsReferencia, string usuario, bool cafe, bool almoco, bool janta, MotivoViagem motivoViagem, MeioTransporte meioTransporte, IEnumerable<HistoricoHospedagem> historicos, string servicoReferencia, string idReservaHunit, string idQuartoHunit, int adultos, int criancas, decimal totalPrePagamento, int quantidadeHospedes, string motivoManutencao, IEnumerable<ProdutosConsumidosQuarto> itensConsumidosQuarto, decimal totalDescontoJaAplicado, IEnumerable<IItem> itensBase, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Rejects a default or empty company reference before any property is assigned, so a
            // failed check leaves no partly filled object behind.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));

            // Values are stored as given, with no range or date-order checks; collection arguments
            // such as ValoresDiaria, Hospedes and ItensConsumidosQuarto keep the caller's
            // reference, so later changes to those collections show through here.
            this.EmpresaReferencia = empresaReferencia;
            this.NumeroSequenciaNumeracao = numeroSequenciaNumeracao;
            this.Quarto = quarto;
            this.AgrupamentoReferencia = agrupamentoReferencia;
            this.DataInicialHospedagem = dataInicialHospedagem;
            this.DataFinalHospedagem = dataFinalHospedagem;
            this.PrevisaoCheckIn = previsaoCheckIn;
            this.PrevisaoCheckOut = previsaoCheckOut;
            this.ValoresDiaria = valoresDiaria;
            this.Observacao = observacao;
            this.PlacaVeiculo = placaVeiculo;
            this.SituacaoQuarto = situacaoQuarto;
            this.DavOsGerado = davOsGerado;
            this.DavOsReferencia = davOsReferencia;
            this.Usuario = usuario;
            this.Cafe = cafe;
            this.Almoco = almoco;
            this.Janta = janta;
            this.MotivoViagem = motivoViagem;
            this.MeioTransporte = meioTransporte;
            this.IdReservaHunit = idReservaHunit;
            this.IdQuartoHunit = idQuartoHunit;
            this.Adultos = adultos;
            this.Criancas = criancas;
            this.Hospedes = hospedes;
            // The service reference arrives as a string and is converted to an ObjectId through
            // HelperObjectId.TryParseReferencia, which is why this property has a protected setter
            // instead of being a constructor argument of the same type.
            this.ProdutoServicoEmpresaReferencia = HelperObjectId.TryParseReferencia(servicoReferencia);
            this.TotalPrePagamento = totalPrePagamento;
            this.QuantidadeHospedes = quantidadeHospedes;
            this.MotivoManutencao = motivoManutencao;
            this.ItensConsumidosQuarto = itensConsumidosQuarto;
            this.TotalDescontoJaAplicado = totalDescontoJaAplicado;
            // Item storage and numbering go through the same path used after construction, so
            // items built here follow the same filtering and numbering rules as items added later.
            this.AdicionarItens(itensBase);

            // Histories are materialized through ToListEmptyWhenNull instead of keeping the
            // caller's enumerable.
            var historico = historicos.ToListEmptyWhenNull();
            this.Historicos = historico;


            // Each guest name is split on whitespace into separate terms, so "Ana Maria Souza"
            // adds "Ana", "Maria" and "Souza" and a search for any single word finds the lodging.
            AdicionarInformacaoPesquisa(this.Hospedes.SelectMany(x => x.PessoaNome.Split()));
            AdicionarInformacaoPesquisa(Quarto.ToStringOrEmpty());
            AdicionarInformacaoPesquisa(PlacaVeiculo.ToStringOrEmpty());

            // A sequence number of zero or less is not indexed; SetarNumero adds the term once a
            // positive number is assigned.
            if (this.NumeroSequenciaNumeracao > 0)
            {
                AdicionarInformacaoPesquisa(this.NumeroSequenciaNumeracao.ToString());
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets a EmpresaReferencia, referente bson
        /// </summary>
        /// <value>
        /// EmpresaReferencia
        /// </value>
        public virtual MongoDB.Bson.ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Gets or sets a NumeroSequenciaNumeracao
        /// </summary>
        /// <value>
        /// NumeroSequenciaNumeracao
        /// </value>
        public virtual int NumeroSequenciaNumeracao { get; protected set; }

        /// <summary>
        /// Hospedes
        /// </summary>
        /// <value>
        /// Hospedes
        /// </value>
        public virtual IEnumerable<ClienteComanda> Hospedes { get; set; }

        /// <summary>
        /// Quarto
        /// </summary>
        /// <value>
        /// Quarto
        /// </value>
        public virtual int Quarto { get; protected set; }

        /// <summary>
        /// AgrupamentoReferencia
        /// </summary>
        /// <value>
        /// AgrupamentoReferencia
        /// </value>
        public virtual string AgrupamentoReferencia { get; set; }

        /// <summary>
        /// DataInicialHospedagem
        /// </summary>
        /// <value>
        /// DataInicialHospedagem
        /// </value>
        public virtual DateTime DataInicialHospedagem { get; set; }

        /// <summary>
        /// DataFinalHospedagem
        /// </summary>
        /// <value>
        /// DataFinalHospedagem
        /// </value>
        public virtual DateTime DataFinalHospedagem { get; set; }

        /// <summary>
        /// PrevisaoCheckIn
        /// </summary>
        /// <value>
        /// PrevisaoCheckIn
        /// </value>
        public virtual DateTime PrevisaoCheckIn { get; set; }

        /// <summary>
        /// PrevisaoCheckOut
        /// </summary>
        /// <value>
        /// PrevisaoCheckOut
        /// </value>
        public virtual DateTime PrevisaoCheckOut { get; set; }

        /// <summary>
        /// ValoresDiaria
        /// </summary>
        /// <value>
        /// ValoresDiaria
        /// </value>
        public virtual IEnumerable<PeriodoPrecoHospedagem> ValoresDiaria { get; set; }

        /// <summary>
        /// Observacao
        /// </summary>
        /// <value>
        /// Observacao
        /// </value>
        public virtual string Observacao { get; set; }

        /// <summary>
        /// PlacaVeiculo
        /// </summary>
        /// <value>
        /// PlacaVeiculo
        /// </value>
        public virtual string PlacaVeiculo { get; set; }

        /// <summary>
        /// Usuario
        /// </summary>
        /// <value>
        /// Usuario
        /// </value>
        public virtual string Usuario { get; set; }

        /// <summary>
        /// Gets or sets DavOsGerado
        /// </summary>
        /// <value>
        /// DavOsGerado
        /// </value>
        public virtual long DavOsGerado { get; set; }

        /// <summary>
        /// DavOsReferencia
        /// </summary>
        /// <value>
        /// DavOsReferencia
        /// </value>
        public virtual string DavOsReferencia { get; set; }

        /// <summary>
        /// Gets or sets a SituacaoQuarto, se quarto esta livre, reservado ou ocupado
        /// </summary>
        /// <value>
        /// SituacaoQuarto
        /// </value>
        public virtual SituacaoQuarto SituacaoQuarto { get; set; }

        /// <summary>
        /// Cafe
        /// </summary>
        /// <value>
        /// Cafe
        /// </value>
        public virtual bool Cafe { get; set; }

        /// <summary>
        /// Almoco
        /// </summary>
        /// <value>
        /// Almoco
        /// </value>
        public virtual bool Almoco { get; set; }

        /// <summary>
        /// Janta
        /// </summary>
        /// <value>
        /// Janta
        /// </value>
        public virtual bool Janta { get; set; }

        /// <summary>
        /// Gets or sets a MotivoViagem
        /// </summary>
        /// <value>
        /// MotivoViagem
        /// </value>
        public virtual MotivoViagem MotivoViagem { get; set; }

        /// <summary>
        /// Gets or sets a MeioTransporte
        /// </summary>
        /// <value>
        /// MeioTransporte
        /// </value>
        public virtual MeioTransporte MeioTransporte { get; set; }

        /// <summary>
        /// IdReservaHunit
        /// </summary>
        /// <value>
        /// IdReservaHunit
        /// </value>
        public virtual string IdReservaHunit { get; set; }

        /// <summary>
        /// IdQuartoHunit
        /// </summary>
        /// <value>
        /// IdQuartoHunit
        /// </value>
        public virtual string IdQuartoHunit { get; set; }

        /// <summary>
        /// Adultos
        /// </summary>
        /// <value>
        /// Adultos
        /// </value>
        public virtual int Adultos { get; set; }

        /// <summary>
        /// Criancas
        /// </summary>
        /// <value>
        /// Criancas
        /// </value>
        public virtual int Criancas { get; set; }

        /// <summary>
        /// TotalPrePagamento
        /// </summary>
        /// <value>
        /// TotalPrePagamento
        /// </value>
        public virtual decimal TotalPrePagamento { get; set; }

        /// <summary>
        /// TotalDescontoJaAplicado
        /// </summary>
        /// <value>
        /// TotalDescontoJaAplicado
        /// </value>
        public virtual decimal TotalDescontoJaAplicado { get; set; }

        /// <summary>
        /// QuantidadeHospedes
        /// </summary>
        /// <value>
        /// QuantidadeHospedes
        /// </value>
        public virtual int QuantidadeHospedes { get; set; }

        /// <summary>
        /// MotivoManutencao
        /// </summary>
        /// <value>
        /// MotivoManutencao
        /// </value>
        public virtual string MotivoManutencao { get; set; }

        /// <summary>
        /// Historicos
        /// </summary>
        /// <value>
        /// Historicos
        /// </value>
        public virtual IEnumerable<HistoricoHospedagem> Historicos { get; set; }

        /// <summary>
        /// Gets or sets a ProdutoServicoEmpresaReferencia
        /// </summary>
        /// <value>
        /// ProdutoServicoEmpresaReferencia
        /// </value>
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        /// <summary>
        /// ItensConsumidosQuarto
        /// </summary>
        /// <value>
        /// ItensConsumidosQuarto
        /// </value>
        public virtual IEnumerable<ProdutosConsumidosQuarto> ItensConsumidosQuarto { get; set; }

        #endregion

        #region Properties Nao Sincronizada

        public virtual string AgrupamentoDescricao { get; set; }

        /// <summary>
        /// Falls back to the forecast when the actual date was never set: with
        /// DataInicialHospedagem equal to DateTime.MinValue and PrevisaoCheckIn of the 10th, this
        /// returns the 10th; once a real start date is stored, that date wins.
        /// </summary>
        public virtual DateTime DataInicialOuPrevisao => DataInicialHospedagem.Equals(DateTime.MinValue) ? PrevisaoCheckIn : DataInicialHospedagem;

        /// <summary>
        /// Same fallback for the end of the stay, using PrevisaoCheckOut while DataFinalHospedagem
        /// is still DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataFinalOuPrevisao => DataFinalHospedagem.Equals(DateTime.MinValue) ? PrevisaoCheckOut : DataFinalHospedagem;

        /// <summary>
        /// Reading this property can change the items: it returns null when ItensBase is null,
        /// returns them untouched when every item is valid (an empty list counts as all valid), and
        /// otherwise sets TipoMovimentacao.Venda on each item before returning.
        /// </summary>
        public virtual IEnumerable<IItem> Itens
        {
            get
            {
                if (ItensBase == null || ItensBase.OfType<IItem>().All(x => x.Valido))
                {
                    return ItensBase?.OfType<IItem>();
                }
                // The loop stamps all items, not only the invalid ones: with three items where one
                // has Valido false, all three receive TipoMovimentacao.Venda.
                foreach (var itemBase in ItensBase.OfType<IItem>())
                {
                    itemBase.To<ItemBase>().SetarTipoMovimentacao(TipoMovimentacao.Venda);
                }

                return ItensBase.OfType<IItem>();
            }
        }

        /// <summary>
        /// Holds only ItemBase instances, because AdicionarItens filters the incoming IItem list
        /// with OfType&lt;ItemBase&gt;; other IItem implementations are dropped.
        /// </summary>
        public virtual IEnumerable<ItemBase> ItensBase { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Requires a positive number, then adds it as a search term before storing it; a zero or
        /// negative value fails the assertion and leaves both the number and the search terms
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual void SetarNumero(int numero)
        {
                AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Messages.exception_Invalido, "NumeroSequenciaNumeracao", GetType().Name));
                AdicionarInformacaoPesquisa(numero.ToString());
                NumeroSequenciaNumeracao = numero;
        }

        /// <summary>
        /// Replaces the current items instead of appending to them, then numbers the stored items
        /// through the Itens getter, so numbering happens after any TipoMovimentacao.Venda stamping
        /// that getter applies. Returns this so calls can be chained.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual Hospedagem AdicionarItens(IEnumerable<IItem> itens)
        {
            var lstItens = itens.ToListEmptyWhenNull();
            // ItensBase becomes a lazy OfType view over the new list, so numbering and later reads
            // act on the same item objects held in that list.
            ItensBase = lstItens.OfType<ItemBase>();
            Itens.Numerar();
            return this;
        }

        /// <summary>
        /// Raises EfetivouHospedagemEvent with this instance; the method changes no state itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual void Adicionar()
        {
            DomainEvent.Raise(new EfetivouHospedagemEvent(this));
        }

        /// <summary>
        /// Raises PersistiuHospedagemEvent with this instance and, like Adicionar, leaves the
        /// entity's own fields as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuHospedagemEvent(this));
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance without the company-reference check or search terms; every field
        /// gets whatever EntityHelper.LimparSetarDefaults assigns, so callers must fill the
        /// required values themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Hospedagem()
        {
            EntityHelper.LimparSetarDefaults(this);
        }
        #endregion

    }
}
