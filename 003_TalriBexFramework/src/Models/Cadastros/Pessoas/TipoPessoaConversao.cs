/*
 * Person-type flags built from a TipoPessoa. Exactly one flag is true for Fisica, Juridica or
 * Estrangeira, and any other value leaves all three false.
 */
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class TipoPessoaConversao
    {
        public TipoPessoaConversao(TipoPessoa tipoPessoa)
        {
            if (tipoPessoa == TipoPessoa.Fisica) Fisica = true;
            if (tipoPessoa == TipoPessoa.Juridica) Juridica = true;
            if (tipoPessoa == TipoPessoa.Estrangeira) Estrangeiro = true;
        }

        public void SetarFisica(bool fisica)
        {
            Fisica = fisica;
        }

        public void SetarJuridica(bool juridica)
        {
            Juridica = juridica;
        }

        public bool Fisica { get; private set; }
        public bool Juridica { get; private set; }
        /// <summary>
        /// Has no setter method, so only the constructor can set it.
        /// </summary>
        public bool Estrangeiro { get; private set; }
    }
}
