/*
 * Elgin scale product record that is also its own builder. Criar gives an empty instance, each
 * Com* method sets one field and returns the same instance for chaining, and Build copies the
 * current values into a new Elgin. Layout joins the fields into one fixed-order line, and REG is
 * empty for this record. BalancaArquivoElgin collects these items.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Elgin;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Elgin
{
    public class Elgin : Registro, IElgin
    {
        /// <summary>
        /// Private, so an empty instance comes only from Criar.
        /// </summary>
        private Elgin() { }

        /// <summary>
        /// Unlike Filizola's, this constructor is public, so a complete record can be made without
        /// the builder.
        /// </summary>
        public Elgin(string codigoInterno, MedidaDoProdutoBalanca tipoMedidaDoProduto, string descricao, decimal precoVenda, int diasValidade)
        {
            CodigoInterno = codigoInterno;
            TipoMedidaDoProduto = tipoMedidaDoProduto;
            Descricao = descricao;
            PrecoVenda = precoVenda;
            DiasValidade = diasValidade;
        }

        public string CodigoInterno { get; protected set; }
        public MedidaDoProdutoBalanca TipoMedidaDoProduto { get; protected set; }
        public string Descricao { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public int DiasValidade { get; protected set; }

        public override string REG
        {
            get { return string.Empty; }
        }

        public static Elgin Criar()
        {
            return new Elgin();
        }

        public Elgin ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public Elgin ComTipoMedidaDoProduto(MedidaDoProdutoBalanca tipoMedidaDoProduto)
        {
            TipoMedidaDoProduto = tipoMedidaDoProduto;
            return this;
        }

        public Elgin ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public Elgin ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;
            return this;
        }

        public Elgin ComDiasValidade(int diasValidade)
        {
            DiasValidade = diasValidade;
            return this;
        }

        /// <summary>
        /// The builder is left unchanged and reusable, so calling Build twice yields two separate
        /// objects with equal values.
        /// </summary>
        public Elgin Build()
        {
            return new Elgin(CodigoInterno, TipoMedidaDoProduto, Descricao, PrecoVenda, DiasValidade);
        }

        public override string Layout()
        {
            // The order is code, measure, description, price and validity, with 6, 1, 22, (7, 2)
            // and 3 passed as sizes. The measure is its Descricao text, "P" for Peso or "U" for
            // Unidade.
            return HelperString.CopiarTexto(CodigoInterno.FormatarNumericoBalanca(6, true), Sentido.Esquerda, 6) +
                TipoMedidaDoProduto.RetornarDescricaoPeloValor<DescricaoAttribute>().FormatarAlfanumericoBalanca(1) +
                Descricao.FormatarAlfanumericoBalanca(22) +
                PrecoVenda.FormatarNumericoBalanca(7, 2, true) +
                DiasValidade.FormatarNumericoBalanca(3); 
        }
    }
}
