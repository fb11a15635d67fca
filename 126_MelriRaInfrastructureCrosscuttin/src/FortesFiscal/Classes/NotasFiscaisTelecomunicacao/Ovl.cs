/*
 * Holds a code and an amount and renders them as one "OVL" line: the type tag, Codigo through
 * FormatarAlfanumerico with width 30, then Valor through FormatarNumerico with 2. An empty object
 * comes from Criar and is filled by the Com methods.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    public class Ovl: IRegistro
    {
        private Ovl() { }

        private Ovl(string codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        public string Tipo => "OVL";
        public string Codigo { get; protected set; }
        public decimal Valor { get; protected set; }

        public string ObterLinha()
        {
            return string.Concat(Tipo,
                Formatos.FormatarAlfanumerico(Codigo, 30),
                Formatos.FormatarNumerico(Valor, 2));
        }

        protected Ovl Build()
        {
            var objeto = new Ovl(Codigo, Valor);
            return objeto;
        }

        public static Ovl Criar()
        {
            var objeto = new Ovl();
            return objeto;
        }

        /// <summary>
        /// Sets the value on this object and also returns a new copy from Build, so both hold it;
        /// ComValor works the same way.
        /// </summary>
        public Ovl ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Ovl ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }
    }
}
