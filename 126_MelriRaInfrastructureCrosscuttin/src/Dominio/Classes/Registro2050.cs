/*
 * Holds the three decimal amounts of a "2050" record and turns them into one text line. An
 * instance starts empty through Criar. Each Com method writes its value onto the current object
 * and then calls Build, which returns a new object carrying all current values. A chain of calls
 * therefore hands a fresh copy forward at each step, while earlier objects keep whatever was set
 * on them. ObterLinha reads the properties in a fixed order, passes each through Formatos and ends
 * with Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2050 : IRegistro
    {
        /// <summary>
        /// Reachable from outside only through Criar, so every amount starts at decimal zero until
        /// a Com method sets it.
        /// </summary>
        private Registro2050()
        {
        }

        private Registro2050(decimal valoruforigem, decimal valorufdestino, decimal valorfcp)
        {
            this.ValorUfOrigem = valoruforigem;
            this.ValorUfDestino = valorufdestino;
            this.ValorFcp = valorfcp;
        }

        public string Tipo
        {
            get
            {
                return "2050";
            }
        }

        public decimal ValorUfOrigem
        {
            get;
            protected set;
        }

        public decimal ValorUfDestino
        {
            get;
            protected set;
        }

        public decimal ValorFcp
        {
            get;
            protected set;
        }


        public static Registro2050 Criar()
        {
            return new Registro2050();
        }

        protected Registro2050 Build()
        {
            return new Registro2050(ValorUfOrigem,
                                              ValorUfDestino,
                                              ValorFcp);
        }

        /// <summary>
        /// Writes onto this instance before copying. For example, after a = Criar(), b =
        /// a.ComValorUfOrigem(5m) leaves both a and b at 5, but b is a separate object, so later
        /// Com calls on b do not reach a.
        /// </summary>
        public Registro2050 ComValorUfOrigem(decimal valoruforigem)
        {
            this.ValorUfOrigem = valoruforigem;
            return this.Build();
        }

        public Registro2050 ComValorUfDestino(decimal valorufdestino)
        {
            this.ValorUfDestino = valorufdestino;
            return this.Build();
        }

        public Registro2050 ComValorFcp(decimal valorfcp)
        {
            this.ValorFcp = valorfcp;
            return this.Build();
        }

        public string ObterLinha()
        {
            // The order of the concatenation is the field layout of the line. Reordering these
            // terms changes the output format.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(ValorUfOrigem, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ValorUfDestino, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ValorFcp, Constantes.NUM_DOIS) +
                    Formatos.Delimitador;
        }
    }
}
