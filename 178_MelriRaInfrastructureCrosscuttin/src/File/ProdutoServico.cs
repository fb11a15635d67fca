/*
 * Holds one product or service record, tagged "75" through REG, and turns it into a single
 * semicolon-separated text line. Callers start from the empty instance that Criar returns and fill
 * fields with the chain of Com methods. Each Com method writes one property on that same instance
 * and returns it. Build then copies every property into a fresh instance. Layout reads the
 * properties in a fixed column order and adds three constant columns, so the order of its
 * concatenation defines the line format. Setters are protected, so code outside the class and its
 * subclasses changes values only through the Com methods.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public partial class ProdutoServico : Registro
    {
        /// <summary>
        /// Layout writes this separator after every column, including the last one, so a line with
        /// 30 columns carries 30 semicolons. A value that itself contains ";" would shift the later
        /// columns for anything that splits the line on this character.
        /// </summary>
        public const string Delimitador = ";";
        public string Id { get; protected set; }
        /// <summary>
        /// No Com method assigns IdProduto, only the full constructor does. Build passes it the
        /// value already on the builder, so an instance started from Criar carries null here and
        /// Layout emits an empty second column.
        /// </summary>
        public string IdProduto { get; protected set; }
        public string CodigoInterno { get; protected set; }
        public string CodigoBarras { get; protected set; }
        public string Descricao { get; protected set; }
        public string Ncm { get; protected set; }
        public string Cest { get; protected set; }
        public string Cst { get; protected set; }
        /// <summary>
        /// The percentages and BaseCalculoIbsCbs reach Layout through plain string concatenation,
        /// which formats a decimal with the current culture. So 18.5m is written "18,5" under a
        /// pt-BR culture and "18.5" under the invariant one.
        /// </summary>
        public decimal PercentualIcms { get; protected set; }
        public string CstIpi { get; protected set; }
        public decimal PercentualIpi { get; protected set; }
        public string CstPis { get; protected set; }
        public decimal PercentualPis { get; protected set; }
        public string CstCofins { get; protected set; }
        public decimal PercentualCofins { get; protected set; }
        /// <summary>
        /// Layout formats this value, PrecoCusto and PrecoVenda with the invariant culture, so 2.5m
        /// is always written "2.5" whatever the thread culture is.
        /// </summary>
        public decimal QuantidadeEstoque { get; protected set; }
        public decimal PrecoCusto { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public string Cfop { get; protected set; }
        public string CstIbsCbs { get; protected set; }
        public decimal BaseCalculoIbsCbs { get; protected set; }
        public decimal PercentualIbs { get; protected set; }
        public decimal PercentualCbs { get; protected set; }
        public string ClassificacaoFiscal { get; protected set; }
        public string CodigoBeneficioFiscal { get; protected set; }
        public string CodigoBeneficioFiscalPresumido { get; protected set; }
        public decimal PercentualPresumido { get; protected set; }
        /// <summary>
        /// Record type code that this Registro override returns; Layout does not include it in the
        /// line it produces.
        /// </summary>
        public override string REG
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "75"; }
        }

        /// <summary>
        /// The constructor is private, so instances come only from Criar or Build. Every string
        /// starts as null and every decimal as 0 until a Com method sets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ProdutoServico()
        {
        }

        /// <summary>
        /// Assigns each argument to the matching property. Build calls it with the builder's values
        /// by position, so adding a property means extending both this parameter list and Build's
        /// argument list in the same order.
        /// </summary>
        private ProdutoServico(string id, string idProduto, string codigoInterno, string codigoBarras, string descricao, string ncm, string cest, string cst, decimal percentualIcms, string cstIpi, decimal percentualIpi, string cstPis, decimal percentualPis, string cstCofins, decimal percentualCofins, decimal quantidadeEstoque, decimal precoCusto, decimal precoVenda, string cfop, string cstIbsCbs, decimal baseCalculoIbsCbs, decimal percentualIbs, decimal percentualCbs, string classificacaoFiscal, string codigoBeneficioFiscal, string codigoBeneficioFiscalPresumido, decimal percentualPresumido)
        {
            Id = id;
            IdProduto = idProduto;
            CodigoInterno = codigoInterno;
            CodigoBarras = codigoBarras;
            Descricao = descricao;
            Ncm = ncm;
            Cest = cest;
            Cst = cst;
            PercentualIcms = percentualIcms;
            CstIpi = cstIpi;
            PercentualIpi = percentualIpi;
            CstPis = cstPis;
            PercentualPis = percentualPis;
            CstCofins = cstCofins;
            PercentualCofins = percentualCofins;
            QuantidadeEstoque = quantidadeEstoque;
            PrecoCusto = precoCusto;
            PrecoVenda = precoVenda;
            Cfop = cfop;
            CstIbsCbs = cstIbsCbs;
            BaseCalculoIbsCbs = baseCalculoIbsCbs;
            PercentualIbs = percentualIbs;
            PercentualCbs = percentualCbs;
            ClassificacaoFiscal = classificacaoFiscal;
            CodigoBeneficioFiscal = codigoBeneficioFiscal;
            CodigoBeneficioFiscalPresumido = codigoBeneficioFiscalPresumido;
            PercentualPresumido = percentualPresumido;
        }

        /// <summary>
        /// Starts the fluent chain by returning a blank, mutable instance that the Com methods fill
        /// in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProdutoServico Criar()
        {
            return new ProdutoServico();
        }

        /// <summary>
        /// Like every Com method, overwrites one property on this same instance and returns it.
        /// Calls can therefore be chained in any order, and a repeated call keeps the last value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComId(string id)
        {
            Id = id;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComDescricao(string descricao)
        {
            // This is the only setter that changes its input: it passes the description through
            // RemoverQuebraDeLinha before storing it, while the others store the argument as
            // given.
            Descricao = descricao.RemoverQuebraDeLinha();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComNcm(string ncm)
        {
            Ncm = ncm;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCest(string cest)
        {
            Cest = cest;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCst(string cst)
        {
            Cst = cst;
            return this;
        }

        /// <summary>
        /// No setter checks its argument: negative percentages, null codes and empty strings are
        /// stored as passed, and Layout writes a null string as an empty column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCstIpi(string cstIpi)
        {
            CstIpi = cstIpi;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualIpi(decimal percentualIpi)
        {
            PercentualIpi = percentualIpi;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCstPis(string cstPis)
        {
            CstPis = cstPis;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualPis(decimal percentualPis)
        {
            PercentualPis = percentualPis;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCstCofins(string cstCofins)
        {
            CstCofins = cstCofins;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualCofins(decimal percentualCofins)
        {
            PercentualCofins = percentualCofins;
            return this;
        }

        /// <summary>
        /// Writes QuantidadeEstoque, even though the words in the method name come in a different
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComEstoqueQuantidade(decimal estoqueQuantidade)
        {
            QuantidadeEstoque = estoqueQuantidade;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPrecoCusto(decimal precoCusto)
        {
            PrecoCusto = precoCusto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCfop(string cfop)
        {
            Cfop = cfop;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCstIbsCbs(string cstIbsCbs)
        {
            CstIbsCbs = cstIbsCbs;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComBaseCalculoIbsCbs(decimal baseCalculoIbsCbs)
        {
            BaseCalculoIbsCbs = baseCalculoIbsCbs;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualIbs(decimal percentualIbs)
        {
            PercentualIbs = percentualIbs;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualCbs(decimal percentualCbs)
        {
            PercentualCbs = percentualCbs;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComClassificacaoFiscal(string classificacaoFiscal)
        {
            ClassificacaoFiscal = classificacaoFiscal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCodigoBeneficioFiscal(string codigoBeneficioFiscal)
        {
            CodigoBeneficioFiscal = codigoBeneficioFiscal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComCodigoBeneficioFiscalPresumido(string codigoBeneficioFiscalPresumido)
        {
            CodigoBeneficioFiscalPresumido = codigoBeneficioFiscalPresumido;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico ComPercentualPresumido(decimal percentualPresumido)
        {
            PercentualPresumido = percentualPresumido;
            return this;
        }

        /// <summary>
        /// Copies the current values into a new instance through the private constructor. The
        /// builder itself stays mutable and can keep being changed or be built again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico Build()
        {
            // Every property is a string or a decimal, so the new object shares no mutable state
            // with the builder. Later Com calls on the builder leave it unchanged.
            return new ProdutoServico
            (
                Id
                , IdProduto
                , CodigoInterno
                , CodigoBarras
                , Descricao
                , Ncm
                , Cest
                , Cst
                , PercentualIcms
                , CstIpi
                , PercentualIpi
                , CstPis
                , PercentualPis
                , CstCofins
                , PercentualCofins
                , QuantidadeEstoque
                , PrecoCusto
                , PrecoVenda
                , Cfop
                , CstIbsCbs
                , BaseCalculoIbsCbs
                , PercentualIbs
                , PercentualCbs
                , ClassificacaoFiscal
                , CodigoBeneficioFiscal
                , CodigoBeneficioFiscalPresumido
                , PercentualPresumido
            );
        }

        /// <summary>
        /// Emits 30 columns, each followed by Delimitador: the 18 properties from Id through
        /// PrecoVenda, then three literal "N" columns not backed by any property, then Cfop through
        /// PercentualPresumido. Null strings concatenate as empty text and unset decimals as "0",
        /// so a record holding only Id "7" begins "7;;;;;;;;0;". Columns are positional, so
        /// inserting or reordering a term moves every column after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Layout() =>
            Id +
            Delimitador +
            IdProduto +
            Delimitador +
            CodigoInterno +
            Delimitador +
            CodigoBarras +
            Delimitador +
            Descricao +
            Delimitador +
            Ncm +
            Delimitador +
            Cest +
            Delimitador +
            Cst +
            Delimitador +
            PercentualIcms +
            Delimitador +
            CstIpi +
            Delimitador +
            PercentualIpi +
            Delimitador +
            CstPis +
            Delimitador +
            PercentualPis +
            Delimitador +
            CstCofins +
            Delimitador +
            PercentualCofins +
            Delimitador +
            QuantidadeEstoque.ToString(CultureInfo.InvariantCulture) +
            Delimitador +
            PrecoCusto.ToString(CultureInfo.InvariantCulture) +
            Delimitador +
            PrecoVenda.ToString(CultureInfo.InvariantCulture) +
            Delimitador +
            "N" +
            Delimitador +
            "N" +
            Delimitador +
            "N" +
            Delimitador +
            Cfop +
            Delimitador +
            CstIbsCbs +
            Delimitador +
            BaseCalculoIbsCbs +
            Delimitador +
            PercentualIbs +
            Delimitador +
            PercentualCbs +
            Delimitador +
            ClassificacaoFiscal +
            Delimitador +
            CodigoBeneficioFiscal +
            Delimitador +
            CodigoBeneficioFiscalPresumido +
            Delimitador +
            PercentualPresumido +
            Delimitador;
    }
}
