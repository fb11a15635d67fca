/*
 * Converts volume conversion models into domain Volume values. Each one fills a VolumeFactory with
 * quantity, species, brand, numbering and net and gross weights before Criar builds it.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using VolumeConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Volumes.Volume;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class VolumeProjection
    {
        public static Volume[] MorfarCollection(this IList<VolumeConversao> volumes)
        {
            return volumes.Select(Morfar).ToArray();
        }

        private static Volume Morfar(VolumeConversao volume)
        {
            // The factory is configured fully before Criar is called; a field left unset here
            // would not reach the built Volume.
            var info = FluentFactory<VolumeFactory>.Init()
                .SetarQuantidade(volume.Quantidade)
                .SetarEspecie(volume.Especie)
                .SetarMarca(volume.Marca)
                .SetarNumeracao(volume.Numeracao)
                .SetarPesoLiquido(volume.PesoLiquido)
                .SetarPesoBruto(volume.PesoBruto);

            return info.Criar();
        }
    }
}
