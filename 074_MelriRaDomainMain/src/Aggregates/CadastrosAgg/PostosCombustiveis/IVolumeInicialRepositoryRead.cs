/*
 * Adds one projection to the VolumeInicial read repository, which derives a VolumeInicial result
 * from a starting VolumeInicial and a list of TanqueVolumeEntrada entries.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Model.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public interface IVolumeInicialRepositoryRead : IRepositoryRead<VolumeInicial>
    {
        /// <summary>
        /// When callers omit dataHoraInicioDia, it is true.
        /// </summary>
        VolumeInicial ProjetarVolumeFinal(VolumeInicial volumeInicial, List<TanqueVolumeEntrada> listaTanques, bool dataHoraInicioDia = true);
    }
}
