/*
 * Represents one Gertec price-lookup record, built like the Elgin one: Criar returns an empty
 * instance, the chained Com setters fill it, and Build copies the values into a new object. Layout
 * emits barcode, description and price separated by '|', with a trailing '|'.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Gertec
{
    using ArquivoTerminalConsulta.Functions;
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Gertec;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    public class Gertec : Registro, IGertec
    {
        private Gertec()
        {
        }

        private Gertec(string codigoBarra, string descricao, decimal precoVenda)
        {
            this.CodigoBarra = codigoBarra;
            this.Descricao = descricao;
            this.PrecoVenda = precoVenda;
        }
        
        public string CodigoBarra { get; protected set; }

        public string Descricao { get; protected set; }

        public decimal PrecoVenda { get; protected set; }

        public override string REG { get { return string.Empty; } }

        public static Gertec Criar()
        {
            return new Gertec();
        }

        public Gertec ComCodigoBarra(string codigoBarra)
        {
            this.CodigoBarra = codigoBarra;
            return this;
        }

        public Gertec ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public Gertec ComPrecoVenda(decimal precoVenda)
        {
            this.PrecoVenda = precoVenda;
            return this;
        }

        /// <summary>
        /// Build returns a copy, so later Com calls on the builder leave records that were already
        /// built unchanged.
        /// </summary>
        public Gertec Build()
        {
            return new Gertec(this.CodigoBarra, this.Descricao, this.PrecoVenda);
        }

        public override string Layout()
        {
            // Unlike the other layouts, the barcode is written as given, with no stripping,
            // truncation or padding, so its width follows the input and a null becomes an empty
            // field.
            return this.CodigoBarra + Formatos.Delimitador +
                   this.Descricao.FormatarAlfanumericoConsultaPreco(20, true).CopiarTexto(Sentido.Esquerda, 20) + Formatos.Delimitador +
                   this.PrecoVenda.FormatarCampoValor(2, 12, false) + Formatos.Delimitador;
        }
    }
}
