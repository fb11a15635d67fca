/*
 * Builds one item record for the Alnolor scale file and renders it as a single text line. A caller
 * starts with Criar, which returns an empty instance, then sets fields through the Com* methods,
 * each of which writes one property and returns the same object for chaining. Build then copies
 * all sixteen values into a fresh instance. Layout joins the fields in a fixed order, passing each
 * through the Formatos, HelperString or HelperLong helpers with its width, and adds literal zero
 * runs. None of the Com* methods or Build check a value, so values reach the line exactly as they
 * were set.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    /// <summary>
    /// Item do arquivo da balança do tipo Alnolor.
    /// </summary>
    public class Alnolor : Registro, IAlnolor
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private Alnolor()
        {
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private Alnolor(int codigoDepartamento, MedidaDoProdutoBalanca tipoMedidaDoProduto, string codigoInterno, decimal precoVenda, int diasValidade, string descricao, long codigoInformacaoExtraDoItem, int codigoImagemDoItem, long codigoInformacaoNutricional, ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataValidadeNaEtiqueta, ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataEmbalagemNaEtiqueta, int codigoDoFornecedor, string lote, string codigoEan13Especial, int versaoDoPreco, long codigoTara)
        {
            // Only Build calls this private constructor, passing the builder's current values so
            // the result is a separate object holding the same field values.
            this.CodigoDepartamento = codigoDepartamento;
            this.TipoMedidaDoProduto = tipoMedidaDoProduto;
            this.CodigoInterno = codigoInterno;
            this.PrecoVenda = precoVenda;
            this.DiasValidade = diasValidade;
            this.Descricao = descricao;
            this.CodigoInformacaoExtraDoItem = codigoInformacaoExtraDoItem;
            this.CodigoImagemDoItem = codigoImagemDoItem;
            this.CodigoInformacaoNutricional = codigoInformacaoNutricional;
            this.ImprimirDataValidadeNaEtiqueta = imprimirDataValidadeNaEtiqueta;
            this.ImprimirDataEmbalagemNaEtiqueta = imprimirDataEmbalagemNaEtiqueta;
            this.CodigoDoFornecedor = codigoDoFornecedor;
            this.Lote = lote;
            this.CodigoEan13Especial = codigoEan13Especial;
            this.VersaoDoPreco = versaoDoPreco;
            this.CodigoTara = codigoTara;
        }

        /// <summary>
        /// Código do departamento do item.
        /// </summary>
        public int CodigoDepartamento { get; protected set; }

        /// <summary>
        /// Tipo de medida do produto da balança.
        /// </summary>
        public MedidaDoProdutoBalanca TipoMedidaDoProduto { get; protected set; }

        /// <summary>
        /// Código interno do item.
        /// </summary>
        public string CodigoInterno { get; protected set; }

        /// <summary>
        /// Preço de venda do item.
        /// </summary>
        public decimal PrecoVenda { get; protected set; }

        /// <summary>
        /// Dias de validade do item.
        /// </summary>
        public int DiasValidade { get; protected set; }

        /// <summary>
       /// Descrição do item.
        /// </summary>
        public string Descricao { get; protected set; }

        /// <summary>
        /// Código de informação extra do item.
        /// </summary>
        public long CodigoInformacaoExtraDoItem { get; protected set; }

        /// <summary>
        /// Código de imagem do item.
        /// </summary>
        public int CodigoImagemDoItem { get; protected set; }

        /// <summary>
        /// Imprimir data de validade do item na etiqueta.
        /// </summary>
        public ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataValidadeNaEtiqueta { get; protected set; }

        /// <summary>
        /// Imprimir data de embalagem do item na etiqueta.
        /// </summary>
        public ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataEmbalagemNaEtiqueta { get; protected set; }

        /// <summary>
        /// Código do fornecedor do item.
        /// </summary>
        public int CodigoDoFornecedor { get; protected set; }

        /// <summary>
        /// Lote do item.
        /// </summary>
        public string Lote { get; protected set; }

        /// <summary>
        /// Código EAN13 especial do item.
        /// </summary>
        public string CodigoEan13Especial { get; protected set; }

        /// <summary>
        /// Versão do preço do item.
        /// </summary>
        public int VersaoDoPreco { get; protected set; }

        /// <summary>
        /// Código da informação nutricional.
        /// </summary>
        public long CodigoInformacaoNutricional { get; protected set; }

        /// <summary>
        /// Código da tara do item.
        /// </summary>
        public long CodigoTara { get; protected set; }

        /// <inheritdoc />
        public override string REG => string.Empty;

        /// <inheritdoc />
        public static Alnolor Criar()
        {
            // The parameterless constructor leaves every int and long at 0, every string at null
            // and each enum at the value 0 until a Com* method sets it; Layout writes those
            // defaults as they are.
            return new Alnolor();
        }

        /// <inheritdoc />
        public Alnolor ComCodigoDepartamento(int codigoDepartamento)
        {
            // Each Com* method changes this object in place and returns it, so calls chain as
            // Criar().ComCodigoDepartamento(5).ComDescricao(...); being public, they also work on
            // an instance returned by Build.
            this.CodigoDepartamento = codigoDepartamento;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComTipoMedidaDoProduto(MedidaDoProdutoBalanca tipoMedidaDoProduto)
        {
            this.TipoMedidaDoProduto = tipoMedidaDoProduto;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoInterno(string codigoInterno)
        {
            // CodigoInterno is held as a string, yet Layout hands it to the numeric formatter with
            // width 6 and the true flag, and BalancaArquivoAlnolor orders items by this string.
            this.CodigoInterno = codigoInterno;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComPrecoVenda(decimal precoVenda)
        {
            // PrecoVenda stays a decimal here; Layout passes it with arguments 6, 2, true, so any
            // rounding or scaling is left to that call.
            this.PrecoVenda = precoVenda;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComDiasValidade(int diasValidade)
        {
            this.DiasValidade = diasValidade;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComDescricao(string descricao)
        {
            // Descricao is not limited here; Layout passes width 50, and how a longer or shorter
            // text is cut or filled is decided by FormatarAlfanumericoBalanca.
            this.Descricao = descricao;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoInformacaoExtraDoItem(long codigoInformacaoExtraDoItem)
        {
            this.CodigoInformacaoExtraDoItem = codigoInformacaoExtraDoItem;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoImagemDoItem(int codigoImagemDoItem)
        {
            this.CodigoImagemDoItem = codigoImagemDoItem;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoInformacaoNutricional(long codigoInformacaoNutricional)
        {
            this.CodigoInformacaoNutricional = codigoInformacaoNutricional;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComImprimirDataValidadeNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataValidadeNaEtiqueta)
        {
            // The enum is stored as given; Layout writes its numeric value through an (int) cast,
            // so the flag takes as many characters as that number has digits.
            this.ImprimirDataValidadeNaEtiqueta = imprimirDataValidadeNaEtiqueta;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComImprimirDataEmbalagemNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataEmbalagemNaEtiqueta)
        {
            this.ImprimirDataEmbalagemNaEtiqueta = imprimirDataEmbalagemNaEtiqueta;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoDoFornecedor(int codigoDoFornecedor)
        {
            this.CodigoDoFornecedor = codigoDoFornecedor;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComLote(string lote)
        {
            // Lote and CodigoEan13Especial are strings, but Layout formats them with the numeric
            // formatter, using widths 12 and 11 and the true flag.
            this.Lote = lote;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoEan13Especial(string codigoEan13Especial)
        {
            this.CodigoEan13Especial = codigoEan13Especial;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComVersaoDoPreco(int versaoDoPreco)
        {
            this.VersaoDoPreco = versaoDoPreco;

            return this;
        }

        /// <inheritdoc />
        public Alnolor ComCodigoTara(long codigoTara)
        {
            this.CodigoTara = codigoTara;

            return this;
        }

        /// <inheritdoc />
        public Alnolor Build()
        {
            // Build copies every property into a new instance, so later Com* calls on this builder
            // do not change the returned item; the strings are shared, but strings cannot be
            // changed.
            return new Alnolor(this.CodigoDepartamento, this.TipoMedidaDoProduto, this.CodigoInterno, this.PrecoVenda, this.DiasValidade, this.Descricao, this.CodigoInformacaoExtraDoItem, this.CodigoImagemDoItem, this.CodigoInformacaoNutricional, this.ImprimirDataValidadeNaEtiqueta, this.ImprimirDataEmbalagemNaEtiqueta, this.CodigoDoFornecedor, this.Lote, this.CodigoEan13Especial, this.VersaoDoPreco, this.CodigoTara);
        }

        /// <summary>
        /// Layout reads the properties when it is called, so it gives the same text for the builder
        /// and for its built copy, and it adds no separator or line ending of its own.
        /// </summary>
        public override string Layout()
        {
            // Field order is fixed: department (formatted to 2, then CopiarTexto with
            // Sentido.Esquerda, 2), measure type, internal code (6, also through CopiarTexto),
            // price, validity days (3), description (50), extra info code (6), image code (1),
            // nutrition code (9), the two print flags, supplier (4), lot (12), special EAN13 (11),
            // price version (1), a literal 0000, tare (4), then a fixed run of zeros. Moving any
            // piece shifts every later column.
            return $"{HelperString.CopiarTexto(Formatos.FormatarNumericoBalanca(this.CodigoDepartamento, 2), Sentido.Esquerda, 2)}{(int)this.TipoMedidaDoProduto}{HelperString.CopiarTexto(Formatos.FormatarNumericoBalanca(this.CodigoInterno, 6, true), Sentido.Esquerda, 6)}{Formatos.FormatarNumericoBalanca(this.PrecoVenda, 6, 2, true)}{Formatos.FormatarNumericoBalanca(this.DiasValidade, 3)}{Formatos.FormatarAlfanumericoBalanca(this.Descricao, 50)}{HelperLong.ToStringLeftZero(this.CodigoInformacaoExtraDoItem, 6)}{Formatos.FormatarNumericoBalanca(this.CodigoImagemDoItem, 1)}{HelperLong.ToStringLeftZero(this.CodigoInformacaoNutricional, 9)}{(int)this.ImprimirDataValidadeNaEtiqueta}{(int)this.ImprimirDataEmbalagemNaEtiqueta}{Formatos.FormatarNumericoBalanca(this.CodigoDoFornecedor, 4)}{Formatos.FormatarNumericoBalanca(this.Lote, 12, true)}{Formatos.FormatarNumericoBalanca(this.CodigoEan13Especial, 11, true)}{Formatos.FormatarNumericoBalanca(this.VersaoDoPreco, 1)}0000{HelperLong.ToStringLeftZero(this.CodigoTara, 4)}0000000000000000000000000000000000";
        }
    }
}
