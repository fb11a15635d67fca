/*
 * Builds one PRQ line carrying a single process code. Criar gives an empty record,
 * ComCodigoProcesso stores the code and returns a new copy made by Build, and ObterLinha writes
 * the type code followed by the code with size 5. If the code is never set, it stays null when
 * passed to FormatarAlfanumerico.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // PRQ – PROCESSO REFERENCIADO
    public class Prq : IRegistro
    {
        private Prq()
        {
        }

        private Prq(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
        }

        // PRQ – PROCESSO REFERENCIADO

        public string Tipo 
        { 
            get { return "PRQ"; }
        }

        public string CodigoProcesso { get; protected set; }

        public string ObterLinha()
        {
            return this.Tipo + Formatos.FormatarAlfanumerico(this.CodigoProcesso, 5);
        }

        protected Prq Build()
        {
            return new Prq(this.CodigoProcesso);
        }

        public static Prq Criar()
        {
            return new Prq();
        }

        public Prq ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;

            return this.Build();
        }
    }
}
