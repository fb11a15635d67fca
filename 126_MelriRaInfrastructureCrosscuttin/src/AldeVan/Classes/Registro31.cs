/*
 * Represents one text line of record type "31": resale totals, deferred-rate amounts, two
 * product-type codes and a set of values whose names refer to L10485 and beverages. Callers start
 * from Criar, which returns an instance with every property at its default, and then chain Com*
 * methods. Each Com* method assigns one property on the instance it is called on and returns a new
 * copy that Build makes from every property. ObterLinha then produces the line by putting Tipo
 * first and passing each property through Formatos in a fixed order. The setters are protected, so
 * outside code fills the record only through the Com* chain.
 */
using Types = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Types;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro31
        : Interfaces.IRegistro
    {
        /// <summary>
        /// Only Criar calls this constructor. Every decimal starts at 0 and both enum properties
        /// start at their zero value, so a field that is never set still reaches ObterLinha as
        /// zero.
        /// </summary>
        private Registro31()
        {
        }

        /// <summary>
        /// Copy constructor used only by Build. It takes one argument per property, in declaration
        /// order, and assigns each. Twenty-nine of the 31 parameters are decimal, so swapping two
        /// decimal arguments here or in Build would still compile and would quietly move a value
        /// into another column of the line. Keep this list and the Build call aligned one to one.
        /// </summary>
        private Registro31(decimal revendamedicamentosperfumariahigiene, decimal revendacombustiveis, decimal revendaveiculossubstituicao, decimal revendacigarros, decimal aliquotadiferbase, decimal aliquotadiferdevolucoes, decimal aliquotadiferaquisicoes, decimal aliquotadiferoutrasexclusoes, Types.TipoProduto tipoproduto, decimal revendaveiculosl10485, decimal revendapneuscamarasl10485, decimal vendaanexosl10485, decimal revendapneuscamarasart5l10485, decimal devolucoescampovendaanexosl10485, decimal outrasdeducoescampovendaanexosl10485, decimal veiculosart1inciso1l10485, decimal devolucoescampoveiculosart1inciso1l10485, decimal outrasdeducoescampoveiculosart1inciso1l10485, decimal operacoescomreducaoart1inciso1l10485, decimal operacoescomreducaoart1inciso2l10485, decimal valorpagoconcessionarias, Types.TipoProduto2 tipoproduto2, decimal revendabebidas, decimal revendamateriaprimaembalagensbebidas, decimal aliquotadifervendabebidas, decimal aliquotadiferdevolucaobebidas, decimal aliquotadiferrevendabebidas, decimal aliquotadiferbebidasembalagens, decimal aliquotadiferaquisicaocomcredito, decimal icmsipiinclusovalor, decimal revendaoutrosprodutos)
        {
            RevendaMedicamentosPerfumariaHigiene = revendamedicamentosperfumariahigiene;
            RevendaCombustiveis = revendacombustiveis;
            RevendaVeiculosSubstituicao = revendaveiculossubstituicao;
            RevendaCigarros = revendacigarros;
            AliquotaDiferBase = aliquotadiferbase;
            AliquotaDiferDevolucoes = aliquotadiferdevolucoes;
            AliquotaDiferAquisicoes = aliquotadiferaquisicoes;
            AliquotaDiferOutrasExclusoes = aliquotadiferoutrasexclusoes;
            TipoProduto = tipoproduto;
            RevendaVeiculosL10485 = revendaveiculosl10485;
            RevendaPneusCamarasL10485 = revendapneuscamarasl10485;
            VendaAnexosL10485 = vendaanexosl10485;
            RevendaPneusCamarasArt5L10485 = revendapneuscamarasart5l10485;
            DevolucoesCampoVendaAnexosL10485 = devolucoescampovendaanexosl10485;
            OutrasDeducoesCampoVendaAnexosL10485 = outrasdeducoescampovendaanexosl10485;
            VeiculosArt1Inciso1L10485 = veiculosart1inciso1l10485;
            DevolucoesCampoVeiculosArt1Inciso1L10485 = devolucoescampoveiculosart1inciso1l10485;
            OutrasDeducoesCampoVeiculosArt1Inciso1L10485 = outrasdeducoescampoveiculosart1inciso1l10485;
            OperacoesComReducaoArt1Inciso1L10485 = operacoescomreducaoart1inciso1l10485;
            OperacoesComReducaoArt1Inciso2L10485 = operacoescomreducaoart1inciso2l10485;
            ValorPagoConcessionarias = valorpagoconcessionarias;
            TipoProduto2 = tipoproduto2;
            RevendaBebidas = revendabebidas;
            RevendaMateriaPrimaEmbalagensBebidas = revendamateriaprimaembalagensbebidas;
            AliquotaDiferVendaBebidas = aliquotadifervendabebidas;
            AliquotaDiferDevolucaoBebidas = aliquotadiferdevolucaobebidas;
            AliquotaDiferRevendaBebidas = aliquotadiferrevendabebidas;
            AliquotaDiferBebidasEmbalagens = aliquotadiferbebidasembalagens;
            AliquotaDiferAquisicaoComCredito = aliquotadiferaquisicaocomcredito;
            IcmsIpiInclusoValor = icmsipiinclusovalor;
            RevendaOutrosProdutos = revendaoutrosprodutos;
        }

        /// <summary>
        /// Copies the current property values into a new instance through the private constructor.
        /// Every Com* method ends with this call, so each one returns a separate object. A property
        /// added to the class must also be added here and to the constructor, or the copies will
        /// lose it.
        /// </summary>
        protected Registro31 Build()
        {
            return new Registro31(RevendaMedicamentosPerfumariaHigiene, RevendaCombustiveis, RevendaVeiculosSubstituicao, RevendaCigarros, AliquotaDiferBase, AliquotaDiferDevolucoes, AliquotaDiferAquisicoes, AliquotaDiferOutrasExclusoes, TipoProduto, RevendaVeiculosL10485, RevendaPneusCamarasL10485, VendaAnexosL10485, RevendaPneusCamarasArt5L10485, DevolucoesCampoVendaAnexosL10485, OutrasDeducoesCampoVendaAnexosL10485, VeiculosArt1Inciso1L10485, DevolucoesCampoVeiculosArt1Inciso1L10485, OutrasDeducoesCampoVeiculosArt1Inciso1L10485, OperacoesComReducaoArt1Inciso1L10485, OperacoesComReducaoArt1Inciso2L10485, ValorPagoConcessionarias, TipoProduto2, RevendaBebidas, RevendaMateriaPrimaEmbalagensBebidas, AliquotaDiferVendaBebidas, AliquotaDiferDevolucaoBebidas, AliquotaDiferRevendaBebidas, AliquotaDiferBebidasEmbalagens, AliquotaDiferAquisicaoComCredito, IcmsIpiInclusoValor, RevendaOutrosProdutos);
        }

        /// <summary>
        /// Fixed record identifier. ObterLinha puts it before every other field, so it is always
        /// the start of the line.
        /// </summary>
        public string Tipo
        {
            get { return "31"; }
        }

        /// <summary>
        /// The setters are protected, so outside this class these values change only through the
        /// Com* methods below. No property validates what it stores.
        /// </summary>
        public decimal RevendaMedicamentosPerfumariaHigiene { get; protected set; }
        public decimal RevendaCombustiveis { get; protected set; }
        public decimal RevendaVeiculosSubstituicao { get; protected set; }
        public decimal RevendaCigarros { get; protected set; }
        public decimal AliquotaDiferBase { get; protected set; }
        public decimal AliquotaDiferDevolucoes { get; protected set; }
        public decimal AliquotaDiferAquisicoes { get; protected set; }
        public decimal AliquotaDiferOutrasExclusoes { get; protected set; }
        /// <summary>
        /// Enum code. ObterLinha casts it to int and formats it with the int overload, so the line
        /// gets the code's underlying number, not its name.
        /// </summary>
        public Types.TipoProduto TipoProduto { get; protected set; }
        public decimal RevendaVeiculosL10485 { get; protected set; }
        public decimal RevendaPneusCamarasL10485 { get; protected set; }
        public decimal VendaAnexosL10485 { get; protected set; }
        public decimal RevendaPneusCamarasArt5L10485 { get; protected set; }
        public decimal DevolucoesCampoVendaAnexosL10485 { get; protected set; }
        public decimal OutrasDeducoesCampoVendaAnexosL10485 { get; protected set; }
        public decimal VeiculosArt1Inciso1L10485 { get; protected set; }
        public decimal DevolucoesCampoVeiculosArt1Inciso1L10485 { get; protected set; }
        public decimal OutrasDeducoesCampoVeiculosArt1Inciso1L10485 { get; protected set; }
        public decimal OperacoesComReducaoArt1Inciso1L10485 { get; protected set; }
        public decimal OperacoesComReducaoArt1Inciso2L10485 { get; protected set; }
        public decimal ValorPagoConcessionarias { get; protected set; }
        /// <summary>
        /// Second enum code. It is written the same way as TipoProduto, through an int cast, and
        /// sits between ValorPagoConcessionarias and RevendaBebidas in the line.
        /// </summary>
        public Types.TipoProduto2 TipoProduto2 { get; protected set; }
        /// <summary>
        /// From here through RevendaOutrosProdutos, ObterLinha passes 8 instead of 9 as the last
        /// FormatarNumerico argument. These nine values are therefore formatted differently from
        /// the decimals declared above them.
        /// </summary>
        public decimal RevendaBebidas { get; protected set; }
        public decimal RevendaMateriaPrimaEmbalagensBebidas { get; protected set; }
        public decimal AliquotaDiferVendaBebidas { get; protected set; }
        public decimal AliquotaDiferDevolucaoBebidas { get; protected set; }
        public decimal AliquotaDiferRevendaBebidas { get; protected set; }
        public decimal AliquotaDiferBebidasEmbalagens { get; protected set; }
        public decimal AliquotaDiferAquisicaoComCredito { get; protected set; }
        public decimal IcmsIpiInclusoValor { get; protected set; }
        public decimal RevendaOutrosProdutos { get; protected set; }

        /// <summary>
        /// Entry point of the chain, since both constructors are private. Example:
        /// Criar().ComRevendaCigarros(3m).ComRevendaBebidas(1.5m) yields a record with
        /// RevendaCigarros 3 and RevendaBebidas 1.5, and every other decimal 0.
        /// </summary>
        public static Registro31 Criar()
        {
            return new Registro31();
        }

        /// <summary>
        /// Assigns the value on this instance, then returns Build's copy, so both the receiver and
        /// the returned record hold it. Later Com* calls should chain from the returned object.
        /// Calling the same method twice keeps only the last value.
        /// </summary>
        public Registro31 ComRevendaMedicamentosPerfumariaHigiene(decimal revendamedicamentosperfumariahigiene)
        {
            RevendaMedicamentosPerfumariaHigiene = revendamedicamentosperfumariahigiene;
            return Build();
        }

        public Registro31 ComRevendaCombustiveis(decimal revendacombustiveis)
        {
            RevendaCombustiveis = revendacombustiveis;
            return Build();
        }

        public Registro31 ComRevendaVeiculosSubstituicao(decimal revendaveiculossubstituicao)
        {
            RevendaVeiculosSubstituicao = revendaveiculossubstituicao;
            return Build();
        }

        public Registro31 ComRevendaCigarros(decimal revendacigarros)
        {
            RevendaCigarros = revendacigarros;
            return Build();
        }

        /// <summary>
        /// The AliquotaDifer* setters accept any decimal unchanged. No scaling or range check is
        /// done before ObterLinha formats the value.
        /// </summary>
        public Registro31 ComAliquotaDiferBase(decimal aliquotadiferbase)
        {
            AliquotaDiferBase = aliquotadiferbase;
            return Build();
        }

        public Registro31 ComAliquotaDiferDevolucoes(decimal aliquotadiferdevolucoes)
        {
            AliquotaDiferDevolucoes = aliquotadiferdevolucoes;
            return Build();
        }

        public Registro31 ComAliquotaDiferAquisicoes(decimal aliquotadiferaquisicoes)
        {
            AliquotaDiferAquisicoes = aliquotadiferaquisicoes;
            return Build();
        }

        public Registro31 ComAliquotaDiferOutrasExclusoes(decimal aliquotadiferoutrasexclusoes)
        {
            AliquotaDiferOutrasExclusoes = aliquotadiferoutrasexclusoes;
            return Build();
        }

        /// <summary>
        /// Stores whatever TipoProduto value it receives, including a number cast to the enum that
        /// matches no named member. ObterLinha later writes it as its int.
        /// </summary>
        public Registro31 ComTipoProduto(Types.TipoProduto tipoproduto)
        {
            TipoProduto = tipoproduto;
            return Build();
        }

        /// <summary>
        /// Like every Com* method in this class, this one checks neither sign nor size. A negative
        /// or oversized amount goes straight to Formatos when the line is built.
        /// </summary>
        public Registro31 ComRevendaVeiculosL10485(decimal revendaveiculosl10485)
        {
            RevendaVeiculosL10485 = revendaveiculosl10485;
            return Build();
        }

        public Registro31 ComRevendaPneusCamarasL10485(decimal revendapneuscamarasl10485)
        {
            RevendaPneusCamarasL10485 = revendapneuscamarasl10485;
            return Build();
        }

        public Registro31 ComVendaAnexosL10485(decimal vendaanexosl10485)
        {
            VendaAnexosL10485 = vendaanexosl10485;
            return Build();
        }

        public Registro31 ComRevendaPneusCamarasArt5L10485(decimal revendapneuscamarasart5l10485)
        {
            RevendaPneusCamarasArt5L10485 = revendapneuscamarasart5l10485;
            return Build();
        }

        public Registro31 ComDevolucoesCampoVendaAnexosL10485(decimal devolucoescampovendaanexosl10485)
        {
            DevolucoesCampoVendaAnexosL10485 = devolucoescampovendaanexosl10485;
            return Build();
        }

        public Registro31 ComOutrasDeducoesCampoVendaAnexosL10485(decimal outrasdeducoescampovendaanexosl10485)
        {
            OutrasDeducoesCampoVendaAnexosL10485 = outrasdeducoescampovendaanexosl10485;
            return Build();
        }

        /// <summary>
        /// The VeiculosArt1Inciso1L10485 group (this value, its returns and its other deductions)
        /// sits in three consecutive fields of the line, in the same order as these setters.
        /// </summary>
        public Registro31 ComVeiculosArt1Inciso1L10485(decimal veiculosart1inciso1l10485)
        {
            VeiculosArt1Inciso1L10485 = veiculosart1inciso1l10485;
            return Build();
        }

        public Registro31 ComDevolucoesCampoVeiculosArt1Inciso1L10485(decimal devolucoescampoveiculosart1inciso1l10485)
        {
            DevolucoesCampoVeiculosArt1Inciso1L10485 = devolucoescampoveiculosart1inciso1l10485;
            return Build();
        }

        public Registro31 ComOutrasDeducoesCampoVeiculosArt1Inciso1L10485(decimal outrasdeducoescampoveiculosart1inciso1l10485)
        {
            OutrasDeducoesCampoVeiculosArt1Inciso1L10485 = outrasdeducoescampoveiculosart1inciso1l10485;
            return Build();
        }

        public Registro31 ComOperacoesComReducaoArt1Inciso1L10485(decimal operacoescomreducaoart1inciso1l10485)
        {
            OperacoesComReducaoArt1Inciso1L10485 = operacoescomreducaoart1inciso1l10485;
            return Build();
        }

        public Registro31 ComOperacoesComReducaoArt1Inciso2L10485(decimal operacoescomreducaoart1inciso2l10485)
        {
            OperacoesComReducaoArt1Inciso2L10485 = operacoescomreducaoart1inciso2l10485;
            return Build();
        }

        /// <summary>
        /// ValorPagoConcessionarias is the last decimal formatted with 9. TipoProduto2 follows it
        /// in the line.
        /// </summary>
        public Registro31 ComValorPagoConcessionarias(decimal valorpagoconcessionarias)
        {
            ValorPagoConcessionarias = valorpagoconcessionarias;
            return Build();
        }

        /// <summary>
        /// Like ComTipoProduto, this stores the enum value unchecked, and ObterLinha writes it as
        /// its int.
        /// </summary>
        public Registro31 ComTipoProduto2(Types.TipoProduto2 tipoproduto2)
        {
            TipoProduto2 = tipoproduto2;
            return Build();
        }

        /// <summary>
        /// Starts the group of nine values that ObterLinha formats with 8 as the last argument.
        /// </summary>
        public Registro31 ComRevendaBebidas(decimal revendabebidas)
        {
            RevendaBebidas = revendabebidas;
            return Build();
        }

        public Registro31 ComRevendaMateriaPrimaEmbalagensBebidas(decimal revendamateriaprimaembalagensbebidas)
        {
            RevendaMateriaPrimaEmbalagensBebidas = revendamateriaprimaembalagensbebidas;
            return Build();
        }

        public Registro31 ComAliquotaDiferVendaBebidas(decimal aliquotadifervendabebidas)
        {
            AliquotaDiferVendaBebidas = aliquotadifervendabebidas;
            return Build();
        }

        public Registro31 ComAliquotaDiferDevolucaoBebidas(decimal aliquotadiferdevolucaobebidas)
        {
            AliquotaDiferDevolucaoBebidas = aliquotadiferdevolucaobebidas;
            return Build();
        }

        public Registro31 ComAliquotaDiferRevendaBebidas(decimal aliquotadiferrevendabebidas)
        {
            AliquotaDiferRevendaBebidas = aliquotadiferrevendabebidas;
            return Build();
        }

        public Registro31 ComAliquotaDiferBebidasEmbalagens(decimal aliquotadiferbebidasembalagens)
        {
            AliquotaDiferBebidasEmbalagens = aliquotadiferbebidasembalagens;
            return Build();
        }

        public Registro31 ComAliquotaDiferAquisicaoComCredito(decimal aliquotadiferaquisicaocomcredito)
        {
            AliquotaDiferAquisicaoComCredito = aliquotadiferaquisicaocomcredito;
            return Build();
        }

        /// <summary>
        /// IcmsIpiInclusoValor is stored as given. Nothing in this class combines it with the other
        /// amounts.
        /// </summary>
        public Registro31 ComIcmsIpiInclusoValor(decimal icmsipiinclusovalor)
        {
            IcmsIpiInclusoValor = icmsipiinclusovalor;
            return Build();
        }

        /// <summary>
        /// Last setter of the chain. Its property is also the last field ObterLinha appends, with
        /// nothing added after it.
        /// </summary>
        public Registro31 ComRevendaOutrosProdutos(decimal revendaoutrosprodutos)
        {
            RevendaOutrosProdutos = revendaoutrosprodutos;
            return Build();
        }

        /// <summary>
        /// Builds the line by plain concatenation with no separators, so each field's position
        /// depends on the sizes of all the fields before it. Reordering, adding or removing a term
        /// shifts every later column. The order is Tipo, the eight resale and deferred-rate
        /// decimals, TipoProduto, the twelve L10485 and concession values, TipoProduto2, then the
        /// nine values formatted with 8.
        /// </summary>
        public string ObterLinha()
        {
            // Decimals use the FormatarNumerico overload taking (value, 2, size), and the two
            // enums use the overload taking (int, 1, true, ' '). The result is a new string each
            // call, and the record is left unchanged.
            return string.Empty
                + Tipo
                + Formatos.FormatarNumerico(RevendaMedicamentosPerfumariaHigiene, 2, 9)
                + Formatos.FormatarNumerico(RevendaCombustiveis, 2, 9)
                + Formatos.FormatarNumerico(RevendaVeiculosSubstituicao, 2, 9)
                + Formatos.FormatarNumerico(RevendaCigarros, 2, 9)
                + Formatos.FormatarNumerico(AliquotaDiferBase, 2, 9)
                + Formatos.FormatarNumerico(AliquotaDiferDevolucoes, 2, 9)
                + Formatos.FormatarNumerico(AliquotaDiferAquisicoes, 2, 9)
                + Formatos.FormatarNumerico(AliquotaDiferOutrasExclusoes, 2, 9)
                + Formatos.FormatarNumerico((int)TipoProduto, 1, true, ' ')
                + Formatos.FormatarNumerico(RevendaVeiculosL10485, 2, 9)
                + Formatos.FormatarNumerico(RevendaPneusCamarasL10485, 2, 9)
                + Formatos.FormatarNumerico(VendaAnexosL10485, 2, 9)
                + Formatos.FormatarNumerico(RevendaPneusCamarasArt5L10485, 2, 9)
                + Formatos.FormatarNumerico(DevolucoesCampoVendaAnexosL10485, 2, 9)
                + Formatos.FormatarNumerico(OutrasDeducoesCampoVendaAnexosL10485, 2, 9)
                + Formatos.FormatarNumerico(VeiculosArt1Inciso1L10485, 2, 9)
                + Formatos.FormatarNumerico(DevolucoesCampoVeiculosArt1Inciso1L10485, 2, 9)
                + Formatos.FormatarNumerico(OutrasDeducoesCampoVeiculosArt1Inciso1L10485, 2, 9)
                + Formatos.FormatarNumerico(OperacoesComReducaoArt1Inciso1L10485, 2, 9)
                + Formatos.FormatarNumerico(OperacoesComReducaoArt1Inciso2L10485, 2, 9)
                + Formatos.FormatarNumerico(ValorPagoConcessionarias, 2, 9)
                + Formatos.FormatarNumerico((int)TipoProduto2, 1, true, ' ')
                + Formatos.FormatarNumerico(RevendaBebidas, 2, 8)
                + Formatos.FormatarNumerico(RevendaMateriaPrimaEmbalagensBebidas, 2, 8)
                + Formatos.FormatarNumerico(AliquotaDiferVendaBebidas, 2, 8)
                + Formatos.FormatarNumerico(AliquotaDiferDevolucaoBebidas, 2, 8)
                + Formatos.FormatarNumerico(AliquotaDiferRevendaBebidas, 2, 8)
                + Formatos.FormatarNumerico(AliquotaDiferBebidasEmbalagens, 2, 8)
                + Formatos.FormatarNumerico(AliquotaDiferAquisicaoComCredito, 2, 8)
                + Formatos.FormatarNumerico(IcmsIpiInclusoValor, 2, 8)
                + Formatos.FormatarNumerico(RevendaOutrosProdutos, 2, 8);
        }
    }
}
