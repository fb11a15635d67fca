/*
 * Represents one Elgin price-lookup record and renders it as a text line. Criar returns an empty
 * builder, and the Com methods set fields on that same instance and return it for chaining. Build
 * copies the three values into a fresh instance. Layout joins barcode, description and price with
 * '|' and ends with a trailing '|'.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Elgin
{
    using ArquivoTerminalConsulta.Functions;
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Elgin;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    public class Elgin : Registro, IElgin
    {
        private Elgin()
        {
        }

        private Elgin(string codigoBarra, string descricao, decimal precoVenda)
        {
            this.CodigoBarra = codigoBarra;
            this.Descricao = descricao;
            this.PrecoVenda = precoVenda;
        }
        
        public string CodigoBarra { get; protected set; }

        public string Descricao { get; protected set; }

        public decimal PrecoVenda { get; protected set; }

        public override string REG { get { return string.Empty; } }

        public static Elgin Criar()
        {
            return new Elgin();
        }

        public Elgin ComCodigoBarra(string codigoBarra)
        {
            this.CodigoBarra = codigoBarra;
            return this;
        }

        public Elgin ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public Elgin ComPrecoVenda(decimal precoVenda)
        {
            this.PrecoVenda = precoVenda;
            return this;
        }

        /// <summary>
        /// The builder keeps its values after Build, so further Com calls followed by another Build
        /// yield a second, independent record.
        /// </summary>
        public Elgin Build()
        {
            return new Elgin(this.CodigoBarra, this.Descricao, this.PrecoVenda);
        }

        public override string Layout()
        {
            // A null or blank barcode or description becomes an empty string inside Formatar and
            // is then padded to its full width instead of throwing.
            return this.CodigoBarra.FormatarNumericoConsultaPreco(13, true).CopiarTexto(Sentido.Esquerda, 13) + Formatos.Delimitador +
                   this.Descricao.FormatarAlfanumericoConsultaPreco(20, true).CopiarTexto(Sentido.Esquerda, 20) + Formatos.Delimitador +
                   this.PrecoVenda.FormatarCampoValor(2, 12, false) + Formatos.Delimitador;
        }
    }
}
