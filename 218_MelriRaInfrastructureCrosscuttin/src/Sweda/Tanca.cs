/*
 * Represents one Tanca price-lookup record and its line layout: barcode, description and price
 * separated by '|'. Unlike the Elgin and Gertec lines, there is no trailing '|'. Criar returns an
 * empty builder, the Com methods fill it and return it, and Build copies the values into a new
 * instance.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda;
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Functions;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    public class Tanca : Registro, ITanca
    {
        private Tanca()
        {
        }

        private Tanca(string codigoBarra, string descricao, decimal precoVenda)
        {
            this.CodigoBarra = codigoBarra;
            this.Descricao = descricao;
            this.PrecoVenda = precoVenda;
        }
        
        public string CodigoBarra { get; protected set; }

        public string Descricao { get; protected set; }

        public decimal PrecoVenda { get; protected set; }

        public override string REG { get { return string.Empty; } }

        public static Tanca Criar()
        {
            return new Tanca();
        }

        public Tanca ComCodigoBarra(string codigoBarra)
        {
            this.CodigoBarra = codigoBarra;
            return this;
        }

        public Tanca ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public Tanca ComPrecoVenda(decimal precoVenda)
        {
            this.PrecoVenda = precoVenda;
            return this;
        }

        public Tanca Build()
        {
            // Build copies the current values, so later Com calls leave records that were already
            // built unchanged.
            return new Tanca(this.CodigoBarra, this.Descricao, this.PrecoVenda);
        }

        public override string Layout()
        {
            // The price goes through the decimal overload at width 10 with 2 decimals, two
            // characters narrower than the Sweda prices. Any '.' or ',' it contains is stripped.
            return this.CodigoBarra.FormatarNumericoConsultaPreco(13, true).CopiarTexto(Sentido.Esquerda, 13) + Formatos.Delimitador +
                   this.Descricao.FormatarAlfanumericoConsultaPreco(20, true).CopiarTexto(Sentido.Esquerda, 20) + Formatos.Delimitador +
                   this.PrecoVenda.FormatarNumericoConsultaPreco(10, 2, true);
        }
    }
}
