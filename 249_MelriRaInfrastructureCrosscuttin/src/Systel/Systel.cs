/*
 * Systel item record that acts as both its own builder and the data it builds. Criar returns an
 * empty instance, each Com method sets one property and returns the same instance for chaining,
 * and Build copies all fifteen values into a fresh instance through the private constructor.
 * Layout then joins the properties, in a fixed order, as fixed-width fields using the Formatos
 * extensions and ToStringLeftZero. Because both constructors are private, outside code starts with
 * Criar.
 */
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Systel
{
    public class Systel : Registro, ISystel
    {
        /// <summary>
        /// Every property stays at its default (0, null or the enum's zero value) until the Com
        /// methods fill it.
        /// </summary>
        private Systel()
        {
            //Criação pelo Builder
        }

        /// <summary>
        /// This parameter order must match the argument order in Build. Several ints and longs sit
        /// next to each other, so swapping two of them would still compile.
        /// </summary>
        private Systel(
            int codigoDepartamento,
            MedidaDoProdutoBalanca tipoMedidaDoProduto,
            string codigoInterno,
            decimal precoVenda,
            int diasValidade,
            string descricao,
            long codigoInformacaoExtraDoItem,
            int codigoImagemDoItem,
            long codigoInformacaoNutricional,
            ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataValidadeNaEtiqueta,
            ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataEmbalagemNaEtiqueta,
            int codigoDoFornecedor,
            string lote,
            string codigoEan13Especial,
            int versaoDoPreco)
        {
            CodigoDepartamento = codigoDepartamento;
            TipoMedidaDoProduto = tipoMedidaDoProduto;
            CodigoInterno = codigoInterno;
            PrecoVenda = precoVenda;
            DiasValidade = diasValidade;
            Descricao = descricao;
            CodigoInformacaoExtraDoItem = codigoInformacaoExtraDoItem;
            CodigoImagemDoItem = codigoImagemDoItem;
            CodigoInformacaoNutricional = codigoInformacaoNutricional;
            ImprimirDataValidadeNaEtiqueta = imprimirDataValidadeNaEtiqueta;
            ImprimirDataEmbalagemNaEtiqueta = imprimirDataEmbalagemNaEtiqueta;
            CodigoDoFornecedor = codigoDoFornecedor;
            Lote = lote;
            CodigoEan13Especial = codigoEan13Especial;
            VersaoDoPreco = versaoDoPreco;
        }

        public int CodigoDepartamento { get; protected set; }
        public MedidaDoProdutoBalanca TipoMedidaDoProduto { get; protected set; }
        public string CodigoInterno { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public int DiasValidade { get; protected set; }
        public string Descricao { get; protected set; }
        public long CodigoInformacaoExtraDoItem { get; protected set; }
        public int CodigoImagemDoItem { get; protected set; }
        public long CodigoInformacaoNutricional { get; protected set; }
        public ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataValidadeNaEtiqueta { get; protected set; }
        public ImprimirDataValidadeOuDataEmbalagemNaEtiqueta ImprimirDataEmbalagemNaEtiqueta { get; protected set; }
        public int CodigoDoFornecedor { get; protected set; }
        public string Lote { get; protected set; }
        public string CodigoEan13Especial { get; protected set; }
        public int VersaoDoPreco { get; protected set; }

        public override string REG => string.Empty;

        /// <summary>
        /// Entry point of the builder chain; outside code cannot call the constructors directly.
        /// </summary>
        public static Systel Criar() => new Systel();

        /// <summary>
        /// Each Com method changes this instance, not a copy. A builder reused for a second item
        /// therefore carries over the first item's values unless each one is set again.
        /// </summary>
        public Systel ComCodigoDepartamento(int codigoDepartamento)
        {
            CodigoDepartamento = codigoDepartamento;
            return this;
        }

        public Systel ComTipoMedidaDoProduto(MedidaDoProdutoBalanca tipoMedidaDoProduto)
        {
            TipoMedidaDoProduto = tipoMedidaDoProduto;
            return this;
        }

        public Systel ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public Systel ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;
            return this;
        }

        public Systel ComDiasValidade(int diasValidade)
        {
            DiasValidade = diasValidade;
            return this;
        }

        public Systel ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public Systel ComCodigoInformacaoExtraDoItem(long codigoInformacaoExtraDoItem)
        {
            CodigoInformacaoExtraDoItem = codigoInformacaoExtraDoItem;
            return this;
        }

        public Systel ComCodigoImagemDoItem(int codigoImagemDoItem)
        {
            CodigoImagemDoItem = codigoImagemDoItem;
            return this;
        }

        public Systel ComCodigoInformacaoNutricional(long codigoInformacaoNutricional)
        {
            CodigoInformacaoNutricional = codigoInformacaoNutricional;
            return this;
        }

        public Systel ComImprimirDataValidadeNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataValidadeNaEtiqueta)
        {
            ImprimirDataValidadeNaEtiqueta = imprimirDataValidadeNaEtiqueta;
            return this;
        }

        public Systel ComImprimirDataEmbalagemNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta imprimirDataEmbalagemNaEtiqueta)
        {
            ImprimirDataEmbalagemNaEtiqueta = imprimirDataEmbalagemNaEtiqueta;
            return this;
        }

        public Systel ComCodigoDoFornecedor(int codigoDoFornecedor)
        {
            CodigoDoFornecedor = codigoDoFornecedor;
            return this;
        }

        public Systel ComLote(string lote)
        {
            Lote = lote;
            return this;
        }

        public Systel ComCodigoEan13Especial(string codigoEan13Especial)
        {
            CodigoEan13Especial = codigoEan13Especial;
            return this;
        }

        public Systel ComVersaoDoPreco(int versaoDoPreco)
        {
            VersaoDoPreco = versaoDoPreco;
            return this;
        }

        /// <summary>
        /// The returned object is separate from the builder, so later Com calls on the builder do
        /// not change it. Its strings are the same references.
        /// </summary>
        public Systel Build() =>
            new Systel(
                CodigoDepartamento,
                TipoMedidaDoProduto,
                CodigoInterno,
                PrecoVenda,
                DiasValidade,
                Descricao,
                CodigoInformacaoExtraDoItem,
                CodigoImagemDoItem,
                CodigoInformacaoNutricional,
                ImprimirDataValidadeNaEtiqueta,
                ImprimirDataEmbalagemNaEtiqueta,
                CodigoDoFornecedor,
                Lote,
                CodigoEan13Especial,
                VersaoDoPreco);

        /// <summary>
        /// Fields have no separators, so each width below decides where the next field starts. The
        /// requested widths add up to 114 characters when each cast enum is a single digit.
        /// </summary>
        public override string Layout()
        {
            var layout = new StringBuilder();

            // The department code is formatted to 2 digits and then passed through CopiarTexto
            // with Sentido.Esquerda and 2.
            layout.Append(CodigoDepartamento.FormatarNumericoBalanca(2).CopiarTexto(Sentido.Esquerda, 2));
            // The enum is appended as its integer digits with no padding. A value of 10 or more
            // would add a character and shift every later field.
            layout.Append((int)TipoMedidaDoProduto);
            // CodigoInterno is a string, so dots, commas, hyphens and spaces are stripped before
            // the 6-position width applies. A null code yields only filler.
            layout.Append(CodigoInterno.FormatarNumericoBalanca(6).CopiarTexto(Sentido.Esquerda, 6));
            // The price uses 2 decimal places inside 6 positions. Any separator from
            // FormatarCampoValor is stripped, so it takes up no position.
            layout.Append(PrecoVenda.FormatarNumericoBalanca(6, 2));
            layout.Append(DiasValidade.FormatarNumericoBalanca(3));
            // A description longer than 50 characters is cut to 50 and trimmed before the padding
            // step.
            layout.Append(Descricao.FormatarAlfanumericoBalanca(50));
            // The long codes use ToStringLeftZero because Formatos has no long overload.
            layout.Append(CodigoInformacaoExtraDoItem.ToStringLeftZero(6));
            layout.Append(CodigoImagemDoItem.FormatarNumericoBalanca(4));
            layout.Append(CodigoInformacaoNutricional.ToStringLeftZero(6));
            // Both print flags are appended as bare enum integers, like TipoMedidaDoProduto.
            layout.Append((int)ImprimirDataValidadeNaEtiqueta);
            layout.Append((int)ImprimirDataEmbalagemNaEtiqueta);
            layout.Append(CodigoDoFornecedor.FormatarNumericoBalanca(4));
            // Lote and CodigoEan13Especial are alphanumeric, so any punctuation in them is kept.
            layout.Append(Lote.FormatarAlfanumericoBalanca(12));
            layout.Append(CodigoEan13Especial.FormatarAlfanumericoBalanca(11));
            // This field has one position: 12 is rendered as "12" and Formatar cuts it to "1".
            layout.Append(VersaoDoPreco.FormatarNumericoBalanca(1));

            return layout.ToString();
        }
    }
}
