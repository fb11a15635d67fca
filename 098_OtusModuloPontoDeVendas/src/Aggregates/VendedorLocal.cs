/*
 * Salesperson chosen for a sale, built either from a Pessoa or as the placeholder meaning no
 * salesperson. ComPessoa ignores the instance it is called on and returns a new one built from the
 * person. CriarNenhum builds the placeholder, which has only a name, a default Id and no history.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class VendedorLocal
    {
        private const string NomeVendedorNenhum = "Nenhum(a)";
        private VendedorLocal()
        {
        }

        private VendedorLocal(Pessoa pessoa)
        {
            Id = pessoa.Id;
            Nome = pessoa.Nome;
            PessoaHistorico = pessoa.ObterPessoaHistorico();
            // Pin is null unless the person converts to Fisica and has a Vendedor record.
            Pin = pessoa.To<Fisica>()?.Vendedor?.Pin;
        }

        public PessoaHistorico PessoaHistorico { get; protected set; }

        private VendedorLocal(string nome)
        {
            Nome = nome;
        }

        public ObjectId Id { get; protected set; }

        public string Nome { get; protected set; }

        public string Pin { get; protected set; }

        public override string ToString()
        {
            return Nome;
        }

        /// <summary>
        /// Needs Nome to be set and compares it exactly with the placeholder name, so only
        /// CriarNenhum's instance, or a person with that exact name, counts as none.
        /// </summary>
        public bool IsNenhum => Nome.Equals(NomeVendedorNenhum);

        public static VendedorLocal Criar()
        {
            return new VendedorLocal();
        }

        public VendedorLocal ComPessoa(Pessoa pessoa)
        {
            return new VendedorLocal(pessoa);
        }

        public static VendedorLocal CriarNenhum()
        {
            return new VendedorLocal(NomeVendedorNenhum);
        }
    }
}
