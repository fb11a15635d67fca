/*
 * Keeps a person's role flags, which start false and can only be switched on by the setters, so
 * one person can hold any mix of the three roles.
 */
namespace TalriBex.ServiceDfe.Objects.Pessoas
{
    public class TipoCadastroPessoa
    {
        public void SetarCliente()
        {
            Cliente = true;
        }

        public void SetarFornecedor()
        {
            Fornecedor = true;
        }

        public void SetarTransportadora()
        {
            Transportadora = true;
        }

        public bool Cliente { get; private set; }
        public bool Fornecedor { get; private set; }
        public bool Transportadora { get; private set; }
    }
}
