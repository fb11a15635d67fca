/*
 * Builds one OVR line holding a code and an amount. It is created by Criar and filled through
 * ComCodigo and ComValor, each of which sets its value on the current object and returns a fresh
 * copy from Build. ObterLinha writes the type code, the code with size 30, and the amount through
 * FormatarNumerico.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // OVR – OBRIGAÇÕES ACESSORIAS
    public class Ovr : IRegistro
    {
        private Ovr()
        {
        }

        /// <summary>
        /// Used only by Build; a code never set stays null and an amount never set stays 0.
        /// </summary>
        private Ovr(string codigo, decimal valor)
        {
            this.Codigo = codigo;
            this.Valor = valor;
        }

        // OVR – OBRIGAÇÕES ACESSORIAS

        public string Tipo 
        { 
            get { return "OVR"; }
        }

        public string Codigo { get; protected set; }

        public decimal Valor { get; protected set; }

        public string ObterLinha()
        {
            return this.Tipo + Formatos.FormatarAlfanumerico(this.Codigo, 30) +
                Formatos.FormatarNumerico(this.Valor);
        }

        protected Ovr Build()
        {
            return new Ovr(this.Codigo, this.Valor);
        }

        public static Ovr Criar()
        {
            return new Ovr();
        }

        public Ovr ComCodigo(string codigo)
        {
            this.Codigo = codigo;

            return this.Build();
        }

        public Ovr ComValor(decimal valor)
        {
            this.Valor = valor;

            return this.Build();
        }
    }
}
