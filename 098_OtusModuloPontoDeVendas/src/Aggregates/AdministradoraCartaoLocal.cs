/*
 * Wraps the person chosen as card administrator and shows that person's name. Criar gives an empty
 * instance. ComPessoa stores the person on the current object and returns a fresh copy whose
 * NomeAdministradora is copied from the person.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class AdministradoraCartaoLocal
    {
        private Pessoa _pessoa;

        private AdministradoraCartaoLocal() { }

        private AdministradoraCartaoLocal(Pessoa pessoa)
        {
            _pessoa = pessoa;
            NomeAdministradora = pessoa.Nome;
        }

        public string NomeAdministradora { get; set; }

        public override string ToString()
        {
            return NomeAdministradora;
        }

        public static AdministradoraCartaoLocal Criar()
        {
            return new AdministradoraCartaoLocal();
        }

        public AdministradoraCartaoLocal ComPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;
            return Build();
        }

        /// <summary>
        /// Requires a person to be set, because the constructor reads its Nome.
        /// </summary>
        public AdministradoraCartaoLocal Build()
        {
            return new AdministradoraCartaoLocal(_pessoa);
        }

        public Pessoa ObterAdministradoraCartao()
        {
            return _pessoa;
        }
    }
}
