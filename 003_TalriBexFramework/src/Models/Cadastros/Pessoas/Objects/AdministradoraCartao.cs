/*
 * Holds the card networks of a card-administrator record and can withdraw the card-administrator
 * role from a shared TipoCadastroPessoaConversao. AdministradoraCartaoNull is built from an empty
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class AdministradoraCartao
    {
        public IEnumerable<string> Redes { get; }

        public AdministradoraCartao(IEnumerable<string> redes)
        {
            Redes = redes.ToEmptyList();
        }

        public void ValidarAdministradoraCartao(bool administradoraCartaoObrigatorio, ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // The role is cleared only when it is mandatory and no network is listed; otherwise
            // the flags stay as they are.
            if (administradoraCartaoObrigatorio && !Redes.Any())
                tipoCadastro.SetarAdministradoraDeCartao(false);
        }
    }

    public class AdministradoraCartaoNull : AdministradoraCartao
    {
        public AdministradoraCartaoNull() : base(Enumerable.Empty<string>())
        {

        }
    }
}
