/*
 * Filizola scale product record with the same fields as Elgin and the same builder flow: Criar,
 * then chained Com* setters, then Build. Build copies the values into a new object through a
 * private constructor. Layout produces the same line as Elgin.Layout, and REG is empty.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola
{
    public class Filizola : Registro, IFilizola   
    {
        private Filizola() { }

        /// <summary>
        /// Only Build calls this. Because both constructors are private, a finished Filizola comes
        /// only from Criar(), the Com* calls and Build().
        /// </summary>
        private Filizola(string codigoInterno, MedidaDoProdutoBalanca tipoMedidaDoProduto, string descricao, decimal precoVenda, int diasValidade)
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

        public static Filizola Criar()
        {
            return new Filizola();
        }

        /// <summary>
        /// Each Com* method mutates this instance and returns it. A record that was already built
        /// is a separate object and is not affected.
        /// </summary>
        public Filizola ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public Filizola ComTipoMedidaDoProduto(MedidaDoProdutoBalanca tipoMedidaDoProduto)
        {
            TipoMedidaDoProduto = tipoMedidaDoProduto;
            return this;
        }

        public Filizola ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public Filizola ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;
            return this;
        }

        public Filizola ComDiasValidade(int diasValidade)
        {
            DiasValidade = diasValidade;
            return this;
        }

        public Filizola Build()
        {
            return new Filizola(CodigoInterno, TipoMedidaDoProduto, Descricao, PrecoVenda, DiasValidade);
        }

        public override string Layout()
        {
            // The fields are appended with no separator: the code copied to 6 characters, the
            // measure text ("P" or "U") formatted to 1, the description to 22, the price with
            // arguments 7 and 2, and the validity to 3.
            return HelperString.CopiarTexto(CodigoInterno.FormatarNumericoBalanca(6, true), Sentido.Esquerda, 6) +
                TipoMedidaDoProduto.RetornarDescricaoPeloValor<DescricaoAttribute>().FormatarAlfanumericoBalanca(1) +
                Descricao.FormatarAlfanumericoBalanca(22) +
                PrecoVenda.FormatarNumericoBalanca(7, 2, true) +
                DiasValidade.FormatarNumericoBalanca(3);
        }
    }
}
