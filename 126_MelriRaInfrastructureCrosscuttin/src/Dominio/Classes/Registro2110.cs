/*
 * Represents a type 2110 record of Item and three decimal amounts and turns it into one delimited
 * line. Criar returns an empty record. The Com methods each set their value on the current
 * instance and return a new copy, so they can be chained in any order.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2110 : Interfaces.IRegistro
    {
        private Registro2110()
        { }

        /// <summary>
        /// Build relies on the order item, ValorContabil, DiferencialAliquota, ValorImposto. The
        /// three decimals are adjacent, so a swap would compile and move amounts between columns.
        /// </summary>
        private Registro2110(string item, decimal valorcontabil, decimal diferencialaliquota, decimal valorimposto)
        {
            Item = item;
            ValorContabil = valorcontabil;
            DiferencialAliquota = diferencialaliquota;
            ValorImposto = valorimposto;
        }

        public string Tipo { get { return "2110"; } }
        public string Item { get; protected set; }
        public decimal ValorContabil { get; protected set; }
        public decimal DiferencialAliquota { get; protected set; }
        public decimal ValorImposto { get; protected set; }

        public static Registro2110 Criar()
        {
            return new Registro2110();
        }

        protected Registro2110 Build()
        {
            return new Registro2110(Item, ValorContabil, DiferencialAliquota, ValorImposto);
        }

        public Registro2110 ComItem(string item)
        {
            Item = item;
            return Build();
        }

        public Registro2110 ComValorContabil(decimal valorcontabil)
        {
            ValorContabil = valorcontabil;
            return Build();
        }

        public Registro2110 ComDiferencialAliquota(decimal diferencialaliquota)
        {
            DiferencialAliquota = diferencialaliquota;
            return Build();
        }

        public Registro2110 ComValorImposto(decimal valorimposto)
        {
            ValorImposto = valorimposto;
            return Build();
        }

        /// <summary>
        /// Writes Item through FormatarAlfanumerico and the three amounts through FormatarNumerico
        /// with 2, in declared order, followed by Formatos.Delimitador.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(Item);
            Linha += Formatos.FormatarNumerico(ValorContabil, 2);
            Linha += Formatos.FormatarNumerico(DiferencialAliquota, 2);
            Linha += Formatos.FormatarNumerico(ValorImposto, 2);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
