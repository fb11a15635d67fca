/*
 * An abstract sale document that spreads its freight and insurance totals over its product items
 * and reports totals built from those items. The constructor first lets the base constructor load
 * the items. It then spreads the freight mode's value and the insurance total over the
 * non-cancelled product items that the system calculates. Finally it checks that the totals
 * rebuilt from the items match the inputs. Each total property recomputes from the current
 * non-cancelled items on every read, picking items by interface and tax group type. IniciarFactory
 * rebuilds a factory from this state, with a freight mode whose value is the current item freight
 * total.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Resources;

    /// <summary>
    /// Classe base abstrata dos documentos auxiliares de venda.
    /// </summary>
    public abstract class DocumentoAuxiliar : Movimentacao, IMovimentacaoObservacao, IDocumentoVenda
    {
        /// <summary>
        /// Construtor utilizado para popular uma entidade (ORM), ou para inicializar a partir do factory.
        /// </summary>
        protected DocumentoAuxiliar(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoAuxiliar> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, IEnumerable<Autorizacao> autorizacoes, string observacaoDocumentoImportado, bool importouXml, bool ativo, TimeSpan versao, global::MongoDB.Bson.ObjectId id = default(global::MongoDB.Bson.ObjectId))
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, autorizacoes, importouXml, ativo, versao, id)
        {
            AssertionConcern.AssertArgumentNotNull(modalidadeFrete, string.Format(Messages.exception_NaoPodeSerNulo, "ModalidadeFrete", this.GetType().Name));
            // Insurance may be zero but not negative.
            AssertionConcern.AssertArgumentRange(totalSeguro, 0.0M, decimal.MaxValue, string.Format(Messages.exception_Invalido, "TotalSeguro", this.GetType().Name));

            this.ModalidadeFrete = modalidadeFrete;
            this.Observacao = observacao;
            this.ObservacaoDocumentoImportado = observacaoDocumentoImportado;

            // base.Itens is already filled by the base constructor. ToList takes the product
            // snapshot once, so the lazy queries below reuse the same list.
            var itensProduto = base.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().ToList();
            // This stays a lazy query, so each Ratear call enumerates it again over the same list.
            var itensProdutoCalculadosPeloSistema = itensProduto.Where(i => i.CalculadoPeloSistema);
            // Items not calculated by the system keep the freight they came with. Only the rest of
            // the total is spread: a freight mode of 100 with manual items summing 30 leaves 70
            // for the calculated items.
            var freteItensNaoCalculados = itensProduto.Where(i => !i.CalculadoPeloSistema).Sum(i => i.Frete);
            var seguroItensNaoCalculados = itensProduto.Where(i => !i.CalculadoPeloSistema).Sum(i => i.Seguro);
            
            itensProdutoCalculadosPeloSistema.Ratear(i => i.Frete, (item, valor) => item.SetarFrete(valor), modalidadeFrete.Valor - freteItensNaoCalculados);
            itensProdutoCalculadosPeloSistema.Ratear(i => i.Seguro, (item, valor) => item.SetarSeguro(valor), totalSeguro - seguroItensNaoCalculados);
            
            // TotalFrete is rebuilt from the items and rounded to two decimals, so this check
            // confirms that the spread shares plus the manual amounts add back to the freight
            // mode's value. A mismatch throws, and the document is not built.
            AssertionConcern.AssertArgumentEquals(modalidadeFrete.Valor, this.TotalFrete, string.Format(Messages.exception_Invalido, "TotalFrete", this.GetType().Name));
            AssertionConcern.AssertArgumentEquals(totalSeguro, this.TotalSeguro, string.Format(Messages.exception_Invalido, "TotalSeguro", this.GetType().Name));
        }

        /// <summary>
        /// Construtor utilizado pelo ORM.
        /// </summary>
        public DocumentoAuxiliar()
        {
        }

        /// <summary>
        /// ModalidadeFrete.
        /// </summary>
        public virtual ModalidadeFrete ModalidadeFrete { get; protected set; }

        /// <summary>
        /// Observação.
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// TotalFrete.
        /// </summary>
        public virtual decimal TotalFrete
        {
            // This is not cached. Every read walks the items again, so it reflects any later
            // SetarFrete call.
            get { return this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Frete).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalSeguro.
        /// </summary>
        public virtual decimal TotalSeguro
        {
            // Counts the same non-cancelled items as TotalFrete and rounds the sum to two
            // decimals.
            get { return this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Seguro).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalIpi.
        /// </summary>
        public virtual decimal TotalIpi
        {
            // Only IPI values that implement IValor contribute. A null IPI passes the cast and is
            // then dropped by OfType, so it adds nothing.
            get { return (this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => (IIPI)x.IPI).OfType<IValor>().Sum(x => x.Valor)).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalIss.
        /// </summary>
        public virtual decimal TotalIss
        {
            // Only service items whose ISS implements IISSNormal count. Other ISS kinds add zero.
            get { return (this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarServico>().Select(x => (IISS)x.ISS).OfType<IISSNormal>().Sum(x => x.ValorIss)).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalIcms.
        /// </summary>
        public virtual decimal TotalIcms
        {
            // Items whose Percentual does not implement IPercentualTributado are skipped. With no
            // such items, Sum gives 0.
            get { return (this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualTributado>().Sum(x => x.Valor)).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalFcp.
        /// </summary>
        public virtual decimal TotalFcp
        {
            // Takes the same item set as TotalIcms but sums the internal poverty-fund value.
            get { return (this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualTributado>().Sum(x => x.ValorFundoCombatePobrezaInterno)).ArredondarParaDuasCasasDecimais(); }
        }

        /// <summary>
        /// TotalSubstituicaoTributaria.
        /// </summary>
        public virtual decimal TotalSubstituicaoTributaria
        {
            get { return this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.ValorSt); }
        }

        /// <summary>
        /// TotalFundoCombatePobrezaSt.
        /// </summary>
        public virtual decimal TotalFundoCombatePobrezaSt
        {
            get { return this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.ValorFundoCombatePobrezaStInterno); }
        }

        /// <summary>
        /// TotalBaseCalculoSubstituicaoTributaria.
        /// </summary>
        public virtual decimal TotalBaseCalculoSubstituicaoTributaria
        {
            get { return this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.ValorBaseCalculoSt); }
        }

        /// <summary>
        /// ObservacaoDocumentoImportado.
        /// </summary>
        public virtual string ObservacaoDocumentoImportado { get; protected set; }

        /// <summary>
        /// TotalSubstituicaoTributariaRetido.
        /// </summary>
        public virtual decimal TotalSubstituicaoTributariaRetido
        {
            // Adds ValorIcmsStRetido from items whose Percentual implements IGrupoIcmsSn500 to the
            // regular ST total. An item can add to both parts only if its Percentual implements
            // both interfaces.
            get { return this.TotalSubstituicaoTributaria + this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().ToListEmptyWhenNull().Select(x => x.Percentual).OfType<IGrupoIcmsSn500>().Sum(x => x.ValorIcmsStRetido); }
        }

        /// <summary>
        /// TotalBaseCalculoSubstituicaoTributariaRetido.
        /// </summary>
        public virtual decimal TotalBaseCalculoSubstituicaoTributariaRetido
        {
            get { return this.TotalBaseCalculoSubstituicaoTributaria + this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().ToListEmptyWhenNull().Select(x => x.Percentual).OfType<IGrupoIcmsSn500>().Sum(x => x.BaseCalculoStRetido); }
        }

        /// <summary>
        /// TotalIcmsDesonerado.
        /// </summary>
        public virtual decimal TotalIcmsDesonerado
        {
            // Sums ValorICMSDesonerado over items with an IPercentualDesonerado group and leaves
            // the result unrounded.
            get { return (this.Itens.Where(i => !i.Cancelado).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Percentual).OfType<IPercentualDesonerado>().Sum(x => x.ValorICMSDesonerado)); }
        }

        /// <summary>
        /// Inicializar factory.
        /// </summary>
        /// <returns>Factory da venda.</returns>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // Builds a new freight mode with the stored Codigo and a value equal to the current
            // item freight. If items were changed after construction, it carries the new sum
            // rather than the original value.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(this.TotalFrete).Criar(this.ModalidadeFrete.Codigo);

            // Chains the base factory with the stored freight mode, the insurance total, and the
            // observation, then passes the rebuilt freight mode to SetarModalidadeFrete in a later
            // call.
            return base.IniciarFactory(nomeUsuario).SetarModalidadeFrete(this.ModalidadeFrete).SetarTotalSeguro(this.TotalSeguro).SetarObservacao(this.Observacao).SetarModalidadeFrete(modalidadeFrete);
        }
    }
}
