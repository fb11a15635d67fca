/*
 * An entry of a Regra that pairs a uf string with an optional Cfop and a mensagem, filled by
 * chaining Criar and the Com methods.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{    
    public class Uf
    {                
        public virtual string uf { get; set; }

        public virtual Cfop Cfop { get; set; }

        public virtual string mensagem { get; set; }

        public static Uf Criar()
        {
            return new Uf();
        }


        public virtual Uf ComUf(string uf)
        {
            this.uf = uf;
            return this;
        }

        public virtual Uf ComCfop(Cfop cfop)
        {
            this.Cfop = cfop;
            return this;
        }

        public virtual Uf ComMensagem(string mensagem)
        {
            this.mensagem = mensagem;
            return this;
        }


        /// <summary>
        /// The key is uf followed by the Cfop key, or uf alone when Cfop is null. The mensagem is
        /// left out, so two entries that differ only in their message give equal keys.
        /// </summary>
        public virtual string ObterChave()
        {
            return $"{uf}{(HelperObject.IsNotNull(Cfop)  ? Cfop.ObterChave() : string.Empty)}";
        }
    }
}
