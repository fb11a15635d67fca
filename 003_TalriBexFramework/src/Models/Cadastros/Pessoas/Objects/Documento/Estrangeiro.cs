/*
 * Foreign-person identification document. Special characters are stripped from the number, a
 * string converts implicitly, and a mandatory but empty number withdraws the customer, supplier
 * and carrier roles.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Estrangeiro : Documento
    {
        public Estrangeiro(string numero) : base(numero.RetirarCaracterEspecial())
        {
        }

        public static implicit operator Estrangeiro(string numeroEstrangeiro)
        {
            return new Estrangeiro(numeroEstrangeiro);
        }
        
        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
            ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (documentoObrigatorio == false) return;
            // The same emptiness test guards each of the three role clears. Roles outside these
            // three are left alone, and an optional document changes nothing.
            if (Numero.IsNullOrEmpty()) tipoCadastro.SetarCliente(false);
            if (Numero.IsNullOrEmpty()) tipoCadastro.SetarFornecedor(false);
            if (Numero.IsNullOrEmpty()) tipoCadastro.SetarTransportadora(false);
        }
    }

    public class EstrangeiroNull : Estrangeiro 
    {
        public EstrangeiroNull() : base(string.Empty)
        {
        }
    }
}
