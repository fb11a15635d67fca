/*
 * Represents a type 2180 record that pairs CodigoDetalhamento with a decimal Valor. The Com
 * methods each set one of them on the current instance and return a new copy. ObterLinha writes
 * Tipo, the code as text and Valor through FormatarNumerico with 2, ending with
 * Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2180 : Interfaces.IRegistro
    {
        private Registro2180()
        { }

        /// <summary>
        /// Build passes the code and the amount in this order. Their types differ, so a swap would
        /// not compile.
        /// </summary>
        private Registro2180(string codigodetalhamento, decimal valor)
        {
            CodigoDetalhamento = codigodetalhamento;
            Valor = valor;
        }

        public string Tipo { get { return "2180"; } }
        public string CodigoDetalhamento { get; protected set; }
        public decimal Valor { get; protected set; }

        public static Registro2180 Criar()
        {
            return new Registro2180();
        }

        protected Registro2180 Build()
        {
            return new Registro2180(CodigoDetalhamento, Valor);
        }

        public Registro2180 ComCodigoDetalhamento(string codigodetalhamento)
        {
            CodigoDetalhamento = codigodetalhamento;
            return Build();
        }

        public Registro2180 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public string ObterLinha()
        {
            string Linha = string.Empty;

            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(CodigoDetalhamento);
            Linha += Formatos.FormatarNumerico(Valor, 2);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
