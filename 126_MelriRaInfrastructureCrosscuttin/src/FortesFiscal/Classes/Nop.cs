/*
 * Builds the NOP line from a text code, a description and the Estorno flag. Criar gives a blank
 * object, each Com method sets one property and returns a Build copy, and ObterLinha formats the
 * three values after the type code.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Nop : IRegistro
    {
        private Nop(
            string codigo,
            string descricao,
            bool estorno
            )
        {
            Codigo = codigo;
            Descricao = descricao;
            Estorno = estorno;
        }

        private Nop()
        {
          
        }

        public string Tipo
        {
            get { return "NOP"; }
        }

        public string Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public bool Estorno { get; protected set; }
       

        protected Nop Build()
        {
            return new Nop(Codigo, Descricao, Estorno);
        }

        public static Nop Criar()
        {
            return new Nop();
        }

        public Nop ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Nop ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Nop ComEstorno(bool estorno)
        {
            Estorno = estorno;
            return Build();
        }

        /// <summary>
        /// Codigo is a string here, so it goes through FormatarAlfanumerico with 8 rather than
        /// FormatarInteiro. Estorno comes last, through FormatarBoleano.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarAlfanumerico(Codigo,8)
                +Formatos.FormatarAlfanumerico(Descricao,60)
                +Formatos.FormatarBoleano(Estorno);

        }
    }
}
