/*
 * Computes a projected closing fuel volume per tank for a VolumeInicial. It runs a MongoDB
 * aggregation over the company's fueling records, skipping those with status ERRO and keeping
 * those inside a date window. It sums the litres per tank number, then passes these totals and the
 * caller's tank list to the VolumeInicial, which does the projection itself.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Crosscutting.Helper;
    using Crosscutting.Model.LivrosMovimentacaoCombustivel;
    using Crosscutting.RegistrosPafEcf.Types;
    using Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
    using Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
    using Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
    using MongoDB.Bson;
    using MongoDB.Driver;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;

    public class VolumeInicialRepositoryRead : RepositoryRead<VolumeInicial>,
        IVolumeInicialRepositoryRead
    {
        /// <summary>
        /// With dataHoraInicioDia true the window starts at midnight of Data; when false it starts
        /// at Data's exact time.
        /// </summary>
        public VolumeInicial ProjetarVolumeFinal(VolumeInicial volumeInicial, List<TanqueVolumeEntrada> listaTanques,
            bool dataHoraInicioDia = true)
        {
            // The window ends at DateTime.Now when Data's year is 2000, otherwise at ToFinalDia()
            // of Data. A tank with no matching records gets no entry in the result.
            var listaTanqueInformado = GetCollection<RegistroAbastecimento>()
                .Aggregate()
                .Match(AbastecimentoSpecifications.PorDataHora(
                    AbastecimentoSpecifications.PorStatusDiferente(
                        AbastecimentoSpecifications.PorEmpresa(volumeInicial.EmpresaReferencia),
                        StatusDoAbastecimento.ERRO),
                    dataHoraInicioDia ? volumeInicial.Data.Date : volumeInicial.Data,
                    volumeInicial.Data.Year == 2000 ? DateTime.Now : volumeInicial.Data.ToFinalDia()).SatisfiedBy())
                .Group(
                new BsonDocument
                {
                    {"_id", "$Abastecimento.NumeroDoTanque"},
                    {"Volume", new BsonDocument {{"$sum", "$Abastecimento.Litros"}}},
                }).As<VolumeAbastecimento>()
                .ToList();

            // Mutates the caller's instance; the returned object is that same instance.
            volumeInicial.ProjetarVolumeFinal(listaTanqueInformado, listaTanques);
            return volumeInicial;
        }

    }
}
