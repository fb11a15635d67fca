/*
 * Returns animals with their referenced person attached. FindAsync loads the animals through the
 * base repository, then Preencher gathers every PessoaReferencia and fetches the people in one
 * GetIn call on the injected person repository. Each animal is then matched to its person by id.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using MongoDB.Bson;
    using Domain.Main.Aggregates.CadastrosAgg.Animais;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
    using Core;
    using Core.Interfaces;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class AnimalRepositoryRead :
    RepositoryRead<Animal>, IAnimalRepositoryRead
    {
        #region Attributes

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        #endregion

        public AnimalRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        #region Methods

        public override async Task<IEnumerable<Animal>> FindAsync(ISpecification<Animal> specification)
        {
            var resultado = await base.FindAsync(specification);

            Preencher(resultado);

            // StartNew only wraps the list that is already filled, so the awaited value is the
            // same as returning resultado.
            return await Task.Factory.StartNew(() => resultado);
        }

        private void Preencher(IEnumerable<Animal> animais)
        {
            // Duplicate references are passed on as they are, without being removed first.
            var referenciaPessoa = animais.Select(bico => bico.PessoaReferencia);

            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, referenciaPessoa);

            foreach (var animal in animais)
            {
                // An animal whose reference matches no fetched person gets null. Each animal scans
                // the whole person list, so the cost grows as animals times people.
                animal.SetarPessoa(pessoas.FirstOrDefault(x => x.Id.Equals(animal.PessoaReferencia)));
            }

        }
        #endregion
    }
}
