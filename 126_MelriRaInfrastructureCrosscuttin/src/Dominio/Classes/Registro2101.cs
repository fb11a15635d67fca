/*
 * Represents a type 2101 record of Numero, Data and CodigoProduto, rendered by ObterLinha as one
 * line ending in Formatos.Delimitador. It is built by chaining Criar with the Com methods, each of
 * which sets one value and returns a new copy.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2101 : Interfaces.IRegistro
    {
        private Registro2101()
        { }

        private Registro2101(string numero, DateTime data, string codigoproduto)
        {
            Numero = numero;
            Data = data;
            CodigoProduto = codigoproduto;
        }

        public string Tipo { get { return "2101"; } }
        /// <summary>
        /// Numero is a string here, not a long as in Registro2098, so it goes through
        /// FormatarAlfanumerico rather than FormatarNumerico.
        /// </summary>
        public string Numero { get; protected set; }
        public DateTime Data { get; protected set; }
        public string CodigoProduto { get; protected set; }

        public static Registro2101 Criar()
        {
            return new Registro2101();
        }

        protected Registro2101 Build()
        {
            return new Registro2101(Numero, Data, CodigoProduto);
        }

        public Registro2101 ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        public Registro2101 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        public Registro2101 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }

        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(Numero);
            // Data uses the dd/MM/yyyy pattern. If ComData was never called, the value passed is
            // DateTime.MinValue.
            Linha += Formatos.FormatarData(Data, "dd/MM/yyyy");
            Linha += Formatos.FormatarAlfanumerico(CodigoProduto);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
