/*
 * Represents one Sweda price-lookup record with barcode, description, two prices, Ncm and Origem.
 * It renders the record as a ';'-separated line with no trailing separator. As with the other
 * record types, Criar gives an empty builder, and the Com methods set fields on it and return it.
 * Build copies all six values into a new instance.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda;
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Functions;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    public class Sweda : Registro, ISweda
    {
        private Sweda()
        {
        }

        private Sweda(string codigoBarra, string descricao, decimal precoVenda, decimal precoVarejo, int ncm, int origem)
        {
            this.CodigoBarra = codigoBarra;
            this.Descricao = descricao;
            this.PrecoVenda = precoVenda;
            this.PrecoVarejo = precoVarejo;
            this.Ncm = ncm;
            this.Origem = origem;
        }
        
        public string CodigoBarra { get; protected set; }

        public string Descricao { get; protected set; }

        public decimal PrecoVenda { get; protected set; }

        public decimal PrecoVarejo { get; protected set; }

        public int Ncm { get; protected set; }

        public int Origem { get; protected set; }

        public override string REG { get { return string.Empty; } }

        /// <summary>
        /// The constructors are private, so Criar is how outside code obtains an instance.
        /// </summary>
        public static Sweda Criar()
        {
            return new Sweda();
        }

        public Sweda ComCodigoBarra(string codigoBarra)
        {
            this.CodigoBarra = codigoBarra;
            return this;
        }

        public Sweda ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public Sweda ComPrecoVenda(decimal precoVenda)
        {
            this.PrecoVenda = precoVenda;
            return this;
        }

        public Sweda ComPrecoVarejo(decimal precoVarejo)
        {
            this.PrecoVarejo = precoVarejo;
            return this;
        }

        public Sweda ComNcm(int ncm)
        {
            this.Ncm = ncm;
            return this;
        }

        public Sweda ComOrigem(int origem)
        {
            this.Origem = origem;
            return this;
        }

        public Sweda Build()
        {
            // In the built copy, fields never set through a Com method keep their defaults: null
            // for the strings and zero for the numbers.
            return new Sweda(this.CodigoBarra, this.Descricao, this.PrecoVenda, this.PrecoVarejo, this.Ncm, this.Origem);
        }

        /// <summary>
        /// Ncm and Origem are cut to 8 and 1 characters. An Origem of 10 becomes "1" after
        /// Substring, and a 9-digit Ncm keeps only its first 8 digits.
        /// </summary>
        public override string Layout()
        {
            // Barcode and description use the same widths as the pipe layouts, 13 and 20. Both
            // prices pass through the decimal overload at width 12 with 2 decimals.
            return this.CodigoBarra.FormatarNumericoConsultaPreco(13, true).CopiarTexto(Sentido.Esquerda, 13) + Formatos.DelimitadorCsvConsultaPreco +
                   this.Descricao.FormatarAlfanumericoConsultaPreco(20, true).CopiarTexto(Sentido.Esquerda, 20) + Formatos.DelimitadorCsvConsultaPreco +
                   this.PrecoVenda.FormatarNumericoConsultaPreco(12, 2, true) + Formatos.DelimitadorCsvConsultaPreco +
                   this.PrecoVarejo.FormatarNumericoConsultaPreco(12, 2, true) + Formatos.DelimitadorCsvConsultaPreco +
                   this.Ncm.FormatarNumericoConsultaPreco(8) + Formatos.DelimitadorCsvConsultaPreco +
                   this.Origem.FormatarNumericoConsultaPreco(1);
        }
    }
}
