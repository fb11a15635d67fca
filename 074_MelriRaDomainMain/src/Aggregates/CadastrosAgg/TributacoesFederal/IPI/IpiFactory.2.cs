/*
 * Assembles a TributacaoIPI from up to four IPI configurations: entrada, saída, remessa de entrada
 * and remessa de saída. Callers chain the Setar methods and then call Criar, which reads the
 * stored fields. Criar builds each configuration through its own FluentFactory<IPIFactory> chain.
 * The entrada and saída configurations are always built, while a remessa configuration becomes
 * null when all five of its values are zero. The abstract IPI base class holds a CST and an
 * enquadramento code, and reports entrada or saída from the exact runtime type of the CST.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI.Saidas;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    /// <summary>
    /// Builder for TributacaoIPI. Any field never set keeps its default, which is zero for numbers
    /// and null for Descricao, and Criar uses that default. Ativo, Versao and Id, which are not
    /// declared in this class, are passed through to the new TributacaoIPI.
    /// </summary>
    public class TributacaoIPIFactory : FactoryEntityBase<TributacaoIPIFactory>
    {
        /// <summary>
        /// Not checked here; it reaches the TributacaoIPI constructor as given, including null.
        /// </summary>
        private string Descricao;

        /// <summary>
        /// The five saída values are passed together into one IPIFactory chain to build the saída
        /// IPI.
        /// </summary>
        private int CodigoEnquadramentoIPISaida;
        private int CodigoCstIPISaida;
        private decimal PercentualIPISaida;
        private decimal PercentualBaseCalculoIPISaida;
        private decimal ValorUnidadeIPISaida;

        /// <summary>
        /// The five entrada values build the entrada IPI the same way as the saída group.
        /// </summary>
        private int CodigoEnquadramentoIPIEntrada;
        private int CodigoCstIPIEntrada;
        private decimal PercentualIPIEntrada;
        private decimal PercentualBaseCalculoIPIEntrada;
        private decimal ValorUnidadeIPIEntrada;

        /// <summary>
        /// Remessa de entrada group: if all five of these stay zero, Criar builds no IPI for it and
        /// passes null instead.
        /// </summary>
        private int CodigoEnquadramentoIPIRemessaEntrada;
        private int CodigoCSTIPIRemessaEntrada;
        private decimal PercentualIPIRemessaEntrada;
        private decimal PercentualBaseCalculoIPIRemessaEntrada;
        private decimal ValorUnidadeIPIRemessaEntrada;

        /// <summary>
        /// Remessa de saída group, with the same all-zero rule as the remessa de entrada group.
        /// </summary>
        private int CodigoEnquadramentoIPIRemessaSaida;
        private int CodigoCSTIPIRemessaSaida;
        private decimal PercentualIPIRemessaSaida;
        private decimal PercentualBaseCalculoIPIRemessaSaida;
        private decimal ValorUnidadeIPIRemessaSaida;

        /// <summary>
        /// Each Setar method only stores its argument and returns this, so calls chain in any
        /// order. A repeated call overwrites the earlier value.
        /// </summary>
        public virtual TributacaoIPIFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoEnquadramentoIPISaida(int codigoEnquadramentoIpiSaida)
        {
            CodigoEnquadramentoIPISaida = codigoEnquadramentoIpiSaida;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoCSTIPISaida(int cstIPISaida)
        {
            CodigoCstIPISaida = cstIPISaida;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualIPISaida(decimal percentualIPISaida)
        {
            PercentualIPISaida = percentualIPISaida;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualBaseCalculoIPISaida(decimal percentualBaseCalculoIPISaida)
        {
            PercentualBaseCalculoIPISaida = percentualBaseCalculoIPISaida;
            return this;
        }

        public virtual TributacaoIPIFactory SetarValorUnidadeIPISaida(decimal valorUnidadeIPISaida)
        {
            ValorUnidadeIPISaida = valorUnidadeIPISaida;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoEnquadramentoIPIEntrada(int codigoEnquadramentoIpiEntrada)
        {
            CodigoEnquadramentoIPIEntrada = codigoEnquadramentoIpiEntrada;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoCSTIPIEntrada(int cstIPIEntrada)
        {
            CodigoCstIPIEntrada = cstIPIEntrada;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualIPIEntrada(decimal percentualIPIEntrada)
        {
            PercentualIPIEntrada = percentualIPIEntrada;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualBaseCalculoIPIEntrada(decimal percentualBaseCalculoIPIEntrada)
        {
            PercentualBaseCalculoIPIEntrada = percentualBaseCalculoIPIEntrada;
            return this;
        }

        public virtual TributacaoIPIFactory SetarValorUnidadeIPIEntrada(decimal valorUnidadeIPIEntrada)
        {
            ValorUnidadeIPIEntrada = valorUnidadeIPIEntrada;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoEnquadramentoIPIRemessaEntrada(int codigoEnquadramentoIpiRemessa)
        {
            CodigoEnquadramentoIPIRemessaEntrada = codigoEnquadramentoIpiRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoCSTIPIRemessaEntrada(int cstIPIRemessa)
        {
            CodigoCSTIPIRemessaEntrada = cstIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualIPIRemessaEntrada(decimal percentualIPIRemessa)
        {
            PercentualIPIRemessaEntrada = percentualIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualBaseCalculoIPIRemessaEntrada(decimal percentualBaseCalculoIPIRemessa)
        {
            PercentualBaseCalculoIPIRemessaEntrada = percentualBaseCalculoIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarValorUnidadeIPIRemessaEntrada(decimal valorUnidadeIPIRemessa)
        {
            ValorUnidadeIPIRemessaEntrada = valorUnidadeIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoEnquadramentoIPIRemessaSaida(int codigoEnquadramentoIpiRemessa)
        {
            CodigoEnquadramentoIPIRemessaSaida = codigoEnquadramentoIpiRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarCodigoCSTIPIRemessaSaida(int cstIPIRemessa)
        {
            CodigoCSTIPIRemessaSaida = cstIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualIPIRemessaSaida(decimal percentualIPIRemessa)
        {
            PercentualIPIRemessaSaida = percentualIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarPercentualBaseCalculoIPIRemessaSaida(decimal percentualBaseCalculoIPIRemessa)
        {
            PercentualBaseCalculoIPIRemessaSaida = percentualBaseCalculoIPIRemessa;
            return this;
        }

        public virtual TributacaoIPIFactory SetarValorUnidadeIPIRemessaSaida(decimal valorUnidadeIPIRemessa)
        {
            ValorUnidadeIPIRemessaSaida = valorUnidadeIPIRemessa;
            return this;
        }

        public virtual TributacaoIPI Criar()
        {
            // The entrada and saída IPIs are built even when every value is zero, so their
            // validity depends on what IPIFactory does with those inputs. The explicit cast throws
            // InvalidCastException if IPIFactory.Criar returns an object that is not an IPI.
            IPI ipiEntrada = (IPI)FluentFactory<IPIFactory>.Init().SetarCodigoCSTIPI(CodigoCstIPIEntrada).SetarCodigoEnquadramentoIPI(CodigoEnquadramentoIPIEntrada).SetarPercentualBaseCalculoIPI(PercentualBaseCalculoIPIEntrada).SetarPercentualIPI(PercentualIPIEntrada).SetarValorUnidadeIPI(ValorUnidadeIPIEntrada).Criar();
            IPI ipiSaida = (IPI)FluentFactory<IPIFactory>.Init().SetarCodigoCSTIPI(CodigoCstIPISaida).SetarCodigoEnquadramentoIPI(CodigoEnquadramentoIPISaida).SetarPercentualBaseCalculoIPI(PercentualBaseCalculoIPISaida).SetarPercentualIPI(PercentualIPISaida).SetarValorUnidadeIPI(ValorUnidadeIPISaida).Criar();

            IPI ipiRemessaEntrada;
            // Any single non-zero value is enough to build this IPI. For example, setting only
            // PercentualIPIRemessaEntrada to 5 builds an IPI with CST 0, enquadramento 0, base 0,
            // percentual 5 and valor unidade 0. If all five are zero, the result is null.
            if (CodigoCSTIPIRemessaEntrada != 0 || CodigoEnquadramentoIPIRemessaEntrada != 0 || PercentualBaseCalculoIPIRemessaEntrada != decimal.Zero || PercentualIPIRemessaEntrada != decimal.Zero || ValorUnidadeIPIRemessaEntrada != decimal.Zero)
                ipiRemessaEntrada = (IPI)FluentFactory<IPIFactory>.Init().SetarCodigoCSTIPI(CodigoCSTIPIRemessaEntrada).SetarCodigoEnquadramentoIPI(CodigoEnquadramentoIPIRemessaEntrada).SetarPercentualBaseCalculoIPI(PercentualBaseCalculoIPIRemessaEntrada).SetarPercentualIPI(PercentualIPIRemessaEntrada).SetarValorUnidadeIPI(ValorUnidadeIPIRemessaEntrada).Criar();
            else
                ipiRemessaEntrada = null;

            IPI ipiRemessaSaida;
            // Applies the same any-non-zero test as the remessa de entrada block, but to the
            // remessa de saída fields.
            if (CodigoCSTIPIRemessaSaida != 0 || CodigoEnquadramentoIPIRemessaSaida != 0 || PercentualBaseCalculoIPIRemessaSaida != decimal.Zero || PercentualIPIRemessaSaida != decimal.Zero || ValorUnidadeIPIRemessaSaida != decimal.Zero)
                ipiRemessaSaida = (IPI)FluentFactory<IPIFactory>.Init().SetarCodigoCSTIPI(CodigoCSTIPIRemessaSaida).SetarCodigoEnquadramentoIPI(CodigoEnquadramentoIPIRemessaSaida).SetarPercentualBaseCalculoIPI(PercentualBaseCalculoIPIRemessaSaida).SetarPercentualIPI(PercentualIPIRemessaSaida).SetarValorUnidadeIPI(ValorUnidadeIPIRemessaSaida).Criar();
            else
                ipiRemessaSaida = null;

            // The arguments are positional and pass remessa saída before remessa entrada, the
            // reverse of the order they were built in. Any reordering must match the TributacaoIPI
            // constructor's parameter order.
            return new TributacaoIPI(Descricao, ipiEntrada, ipiSaida, ipiRemessaSaida, ipiRemessaEntrada, Ativo, Versao, Id);
        }
    }
    
    /// <summary>
    /// Base type for an IPI configuration. Subclasses supply the item-handling behavior through the
    /// two abstract methods.
    /// </summary>
    public abstract class IPI : IIPI
    {
        private ICSTIPI _cstIPI;
        private CodigoEnquadramentoIPI _codigoEnquadramentoIPI;

        /// <summary>
        /// Both arguments are checked before either is assigned, so a failed assertion leaves
        /// neither property set. GetType().Name gives the concrete subclass's name, so the error
        /// message names the actual type being built.
        /// </summary>
        protected IPI(ICSTIPI cstIPI, CodigoEnquadramentoIPI codigoEnquadramentoIPI)
        {
            AssertionConcern.AssertArgumentNotNull(cstIPI, string.Format(Messages.exception_Invalido, "CstIPI", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(codigoEnquadramentoIPI, string.Format(Messages.exception_Invalido, "CodigoEnquadramentoIPI", GetType().Name));
            this.CodigoEnquadramentoIPI = codigoEnquadramentoIPI;
            this.CstIPI = cstIPI;
        }

        /// <summary>
        /// Leaves CstIPI and CodigoEnquadramentoIPI null. IsEntrada and IsSaida call
        /// CstIPI.GetType(), so CstIPI must be assigned before either is read, or a
        /// NullReferenceException follows.
        /// </summary>
        public IPI()
        {
        }

        /// <summary>
        /// The setter is protected, so only this class and its subclasses can replace the CST after
        /// construction.
        /// </summary>
        public virtual ICSTIPI CstIPI
        {
            get => _cstIPI;
            protected set => _cstIPI = value;
        }

        public virtual CodigoEnquadramentoIPI CodigoEnquadramentoIPI
        {
            get => _codigoEnquadramentoIPI;
            protected set => _codigoEnquadramentoIPI = value;
        }

        /// <summary>
        /// Subclasses implement this to attach the configuration to an item.
        /// SetarItemSemAdicionarImposto is declared separately so each subclass can give the two
        /// cases different behavior.
        /// </summary>
        public abstract void SetarItem(IItemProduto item);

        public abstract void SetarItemSemAdicionarImposto(IItemProduto item);

        /// <summary>
        /// This compares exact types rather than using "is". A CST whose runtime type derives from
        /// CSTIPIEntrada returns false, and a CST of any other type makes both IsEntrada and
        /// IsSaida false.
        /// </summary>
        public virtual bool IsEntrada => this.CstIPI.GetType() == typeof(CSTIPIEntrada);

        public virtual bool IsSaida => this.CstIPI.GetType() == typeof(CSTIPISaida);
    }
}
