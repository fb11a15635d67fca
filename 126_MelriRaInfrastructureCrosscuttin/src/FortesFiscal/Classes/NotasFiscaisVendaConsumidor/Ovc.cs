/*
 * Builds an "OVC" text record holding a code and an amount. ComCodigo and ComValor fill it in
 * through the same set-then-copy fluent chain that starts at Criar.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    public class Ovc : IRegistro
    {
        private Ovc()
        {
        }

        private Ovc(string codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        public string Tipo { get { return "OVC"; } }
        public string Codigo { get; protected set; }
        public decimal Valor { get; protected set; }

        public string ObterLinha()
        {
            // The code is fitted to 30 characters, followed by the amount formatted with two
            // decimals.
            return Tipo + Formatos.FormatarAlfanumerico(Codigo, 30) + Formatos.FormatarNumerico(Valor, 2);
        }

        protected Ovc Build()
        {
            return new Ovc(Codigo, Valor);
        }

        public static Ovc Criar()
        {
            return new Ovc();
        }

        /// <summary>
        /// Changes this instance, then returns a Build copy holding the same values.
        /// </summary>
        public Ovc ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Ovc ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }
    }
}
