/*
 * Holds one product record and turns it into one fixed-width text line. The private constructors
 * leave Criar as the only way to start one. The Com methods fill that instance and return it for
 * chaining. Build copies the values into a separate instance. Layout concatenates the fields in a
 * fixed order with no separators, so field positions depend on every earlier field having its
 * expected width.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Urano
{
    public class UranoMaximusETopmax : Registro, IUranoMaximusETopmax
    {
        private UranoMaximusETopmax(){}

        /// <summary>
        /// Used only by Build, to give the built record its own copy of the current values.
        /// </summary>
        private UranoMaximusETopmax(string codigoInterno, TransmitirProdutoParaBalanca transmitirProdutoParaBalanca, MedidaDoProdutoBalancaUranoMaximusETopmax tipoMedidaDoProdutoBalancaUranoMaximusETopmax, string descricao, decimal precoVenda, int validade, IntervaloValidade tipoValidade)
        {
            CodigoInterno = codigoInterno;
            TransmitirProdutoParaBalanca = transmitirProdutoParaBalanca;
            TipoMedidaDoProdutoBalancaUranoMaximusETopmax = tipoMedidaDoProdutoBalancaUranoMaximusETopmax;
            Descricao = descricao;
            PrecoVenda = precoVenda;
            Validade = validade;
            TipoValidade = tipoValidade;
        }

        /// <summary>
        /// Kept as a string. Layout runs it through the numeric formatter, and the list class sorts
        /// it as text.
        /// </summary>
        public string CodigoInterno { get; protected set; }
        public TransmitirProdutoParaBalanca TransmitirProdutoParaBalanca { get; protected set; }
        public MedidaDoProdutoBalancaUranoMaximusETopmax TipoMedidaDoProdutoBalancaUranoMaximusETopmax { get; protected set; }
        public string Descricao { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public int Validade { get; protected set; }
        public IntervaloValidade TipoValidade { get; protected set; }
        public override string REG => string.Empty;

        public static UranoMaximusETopmax Criar()
        {
            return new UranoMaximusETopmax();
        }

        public UranoMaximusETopmax ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;

            return this;
        }

        public UranoMaximusETopmax ComTransmitirProdutoParaBalanca(TransmitirProdutoParaBalanca transmitirProdutoParaBalanca)
        {
            TransmitirProdutoParaBalanca = transmitirProdutoParaBalanca;

            return this;
        }

        public UranoMaximusETopmax ComTipoMedidaDoProdutoBalancaUranoMaximusETopmax(MedidaDoProdutoBalancaUranoMaximusETopmax tipoMedidaDoProdutoBalancaUranoMaximusETopmax)
        {
            TipoMedidaDoProdutoBalancaUranoMaximusETopmax = tipoMedidaDoProdutoBalancaUranoMaximusETopmax;

            return this;
        }

        public UranoMaximusETopmax ComDescricao(string descricao)
        {
            Descricao = descricao;

            return this;
        }

        public UranoMaximusETopmax ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;

            return this;
        }

        public UranoMaximusETopmax ComValidade(int validade)
        {
            Validade = validade;

            return this;
        }

        public UranoMaximusETopmax ComTipoValidade(IntervaloValidade tipoValidade)
        {
            TipoValidade = tipoValidade;

            return this;
        }

        /// <summary>
        /// Returns a new instance, so changing the builder afterwards does not alter records
        /// already built or added to a list.
        /// </summary>
        public UranoMaximusETopmax Build()
        {
            return new UranoMaximusETopmax(CodigoInterno, TransmitirProdutoParaBalanca, TipoMedidaDoProdutoBalancaUranoMaximusETopmax, Descricao, PrecoVenda, Validade, TipoValidade);
        }

        public override string Layout()
        {
            // Order: code at width 6, the one-character Descricao attribute of
            // TransmitirProdutoParaBalanca, the measure enum as its bare integer, description at
            // 20, price at width 9 with 2 decimals, Validade at 5, and the one-character Descricao
            // of TipoValidade. The measure value has no padding, so its width is its digit count.
            // If each formatter returns exactly its width and the value is one digit, a line is
            // 6+1+1+20+9+5+1 = 43 characters.
            return HelperString.CopiarTexto(ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(CodigoInterno, 6, true), Sentido.Esquerda, 6)
                   + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(TransmitirProdutoParaBalanca), 1)
                   + (int)TipoMedidaDoProdutoBalancaUranoMaximusETopmax
                   + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(Descricao, 20)
                   + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(PrecoVenda, 9, 2)
                   + ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(Validade, 5)
                   + ArquivoBalanca.Functions.Formatos.FormatarAlfanumericoBalanca(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(TipoValidade), 1);
        }
    }
}
