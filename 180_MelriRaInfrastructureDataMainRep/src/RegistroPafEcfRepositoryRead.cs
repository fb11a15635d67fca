/*
 * Reads PAF-ECF registration records and related collections from MongoDB to answer validity and
 * journey-closure questions. NumeroRegistroPafEcfValido adds up document counts from three
 * collections and hands the total to the first stored NumeroRegistroPafEcf for validation. The
 * generic lookups run a specification's filter against the collection of any entity type.
 * JornadaFiscalFechada combines those lookups with a Movimentacao query to decide whether a
 * device's latest journey is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class RegistroPafEcfRepositoryRead : RepositoryRead<RegistroPafEcf>, IRegistroPafEcfRepositoryRead
    {
        public bool NumeroRegistroPafEcfValido()
        {
            var numRegistros = Collection.Count(FilterDefinition<RegistroPafEcf>.Empty);
            var numFabRegistros = GetCollection<NumeroRegistroPafEcf>().Find(FilterDefinition<NumeroRegistroPafEcf>.Empty).FirstOrDefault();

            var numProdutos = GetCollection<ProdutoServico>().Count(FilterDefinition<ProdutoServico>.Empty);

            var numAbastecimentos = GetCollection<RegistroAbastecimento>().Count(FilterDefinition <RegistroAbastecimento>.Empty);
            

            // When no NumeroRegistroPafEcf document is stored, the count check is skipped and the
            // method returns true.
            if (numFabRegistros == null)
                return true;
            // For example, 10 registros, 5 produtos and 2 abastecimentos pass 17 to Validar.
            return numFabRegistros.Validar(numRegistros + numProdutos + numAbastecimentos);
        }

        public IEnumerable<T> ObterRegistrosPafEcf<T>(ISpecification<T> specification) where T : class, IEntity<ObjectId>
        {
            return GetCollection<T>().Find(specification.SatisfiedBy()).ToList();
        }

        public T ObterRegistroPafEcf<T>(ISpecification<T> specification) where T : class, IEntity<ObjectId>
        {
            // Loads every match into a list and returns the first one, or null when nothing
            // matches.
            return GetCollection<T>().Find(specification.SatisfiedBy()).ToList().FirstOrDefault();
        }

        public bool PossuiRegistro(ISpecification<RegistroPafEcf> specification)
        {
            // True when at least one RegistroPafEcf matches the specification.
            return Collection.Find(specification.SatisfiedBy()).Count() > 0;
        }

        public bool JornadaFiscalFechada(string numeroFabricacaoEcf)
        {
            // Collects the R02 records for this fabrication number whose movement date is on or
            // before today.
            var fim =
                ObterRegistrosPafEcf(
                    RegistroPafEcfSpecifications.PorDataMovimentoMenorIgual(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(), DateTime.Today)
                        .PorNumeroFabricacao(numeroFabricacaoEcf));

            // With no R02 record there is no journey to check, so it counts as closed.
            if (!fim.Any())
                return true;

            // Picks the R02 record with the latest DataMovimento.
            var ultimaJornada = fim.OrderBy(a=> a.DataMovimento).Last();

            // The journey is closed only if no CupomFiscal for this fabrication number was issued
            // after that DataMovimento; a single later coupon makes the result false.
            return GetCollection<Movimentacao>().Find(MovimentacaoSpecification.PorTipo<CupomFiscal>().PorNumeroFabricacao(numeroFabricacaoEcf).ComDataHoraEmissaoMaiorQueData(ultimaJornada.DataMovimento).SatisfiedBy()).Count() == 0;
        }
    }
}
