/*
 * Builds the PRP line, which carries only a process code. Criar starts it, ComCodigoProcesso
 * stores the code and returns a copy from Build, and ObterLinha appends the code to the PRP tag
 * through FormatarAlfanumerico(5).
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
     public class Prp : IRegistro
    {
        private Prp() { }

        private Prp(
            string codigoprocesso
        )
        {
            this.CodigoProcesso = codigoprocesso;
        }

        protected Prp Build()
        {
            return new Prp(
                this.CodigoProcesso
            );
        }

        public string Tipo => "PRP";
        public string CodigoProcesso { get; protected set; }

        public string ObterLinha()
        {
            return Tipo + CodigoProcesso.FormatarAlfanumerico(5);
        }

        public static Prp Criar() => new Prp();

        /// <summary>
        /// Changes this instance and also returns a new copy.
        /// </summary>
        public Prp ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
            return this.Build();
        }
    }
}
