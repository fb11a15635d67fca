/*
 * Registers the single PedidosIfoodPorPeriodo report for the iFood order item and names
 * PedidoIfoodModulo as its only dependency. Icone, Cor and Modulo each return a new object on
 * every read.
 */
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.PedidoIfood;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PedidoIfoodItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new PedidosIfoodPorPeriodo());

            SetarModuleDependency("PedidoIfoodModulo"
                                  );
        }

        public override MelriRa.Infrastructure.Crosscutting.Interfaces.IIcone Icone => new IconePedidoIfood();

        /// <summary>
        /// Reuses CodigoCorSaidas, the colour also used by MovimentacaoSaidaItemModulo, and loads
        /// it again on each read.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.ICor Cor => new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas);

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new PedidoIfood();
    }
}
