/*
 * Builds composable query filters for Animal records. Ativo creates the starting predicate, which
 * keeps only active animals. Each extension method wraps the incoming specification in an
 * AndSpecification with one extra predicate, so calls chain left to right, as in
 * Ativo().PorVivo().PorEspecieReferencia(id), and each added call can only narrow the result. The
 * methods keep no shared state and return a new specification object on every call.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais {
    public static class AnimalSpecifications {
        public static ISpecification<Animal> Ativo() {
            return new DirectSpecification<Animal>(x => x.Ativo);
        }

        public static ISpecification<Animal> PorVivo(this ISpecification<Animal> specification) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.Vivo)
            );
        }

        public static ISpecification<Animal> PorId(this ISpecification<Animal> specification, ObjectId animalReferencia) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.Id.Equals(animalReferencia))
            );
        }

        public static ISpecification<Animal> PorEspecieReferencia(this ISpecification<Animal> specification, ObjectId especieReferencia) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.EspecieAnimal.Id.Equals(especieReferencia))
            );
        }

        public static ISpecification<Animal> PorRacaReferencia(this ISpecification<Animal> specification, ObjectId racaReferencia) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.RacaAnimal.Id.Equals(racaReferencia))
            );
        }

        public static ISpecification<Animal> PorMesesNascimento(this ISpecification<Animal> specification, IEnumerable<int> meses) {
            // Copying meses into a list here means the predicate captures a fixed list instead of
            // re-enumerating the caller's sequence each time it runs. An empty list matches no
            // animal.
            var mesesNascimento = meses.ToList();
            // An animal whose DataNascimento is not after DateTime.MinValue is excluded even when
            // its MesNascimento is in the list.
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.DataNascimento > DateTime.MinValue && mesesNascimento.Contains(x.MesNascimento))
            );
        }

        /// <summary>
        /// Both bounds are inclusive, so a vaccination dated exactly dataFinal matches. One
        /// vaccination in range is enough, and an animal with none never matches.
        /// </summary>
        public static ISpecification<Animal> PorVacinacao(this ISpecification<Animal> specification, DateTime dataInicial, DateTime dataFinal) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.Vacinacoes.Any(y => y.DataAplicacao >= dataInicial && y.DataAplicacao <= dataFinal))
            );
        }

        /// <summary>
        /// This uses the same inclusive-range, any-match rule as PorVacinacao, applied to
        /// consultation dates.
        /// </summary>
        public static ISpecification<Animal> PorConsulta(this ISpecification<Animal> specification, DateTime dataInicial, DateTime dataFinal) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.Consultas.Any(y => y.DataConsulta >= dataInicial && y.DataConsulta <= dataFinal))
            );
        }
        /// <summary>
        /// The string is converted inside the predicate expression itself, not once up front the
        /// way PorMesesNascimento builds its list.
        /// </summary>
        public static ISpecification<Animal> PorPessoa(this ISpecification<Animal> specification, string pessoaReferencia) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)))
            );
        }

        /// <summary>
        /// The comparison is strict, so an animal whose Versao equals versao is excluded.
        /// </summary>
        public static ISpecification<Animal> VersaoMaiorQue(this ISpecification<Animal> specification, TimeSpan versao) {
            return new AndSpecification<Animal>(
                specification,
                new DirectSpecification<Animal>(x => x.Versao > versao)
            );
        }
    }
}
