/*
 * Registers two RomaneioCarga reports and declares RomaneioCargaModulo as the only dependency. The
 * icon, colour and module object come from getters that build a new object on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.RomaneioCarga;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RomaneioCargaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new RomaneiosCargaPorPeriodoSituacaoEVendedor());
            Relatorios.Adicionar(new RomaneiosCargaPorCidadeBairro());

            // This is a one-element array, and nameof yields the string RomaneioCargaModulo.
            SetarModuleDependency(new[] { nameof(RomaneioCargaModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeRomaneioCarga(); }
        }

        public override ICor Cor
        {
            get
            {
                // The configuration is loaded on every read of Cor and is not cached in a field.
                var config = ConfiguracaoCores.Carregar();
                return new CorSaida(config.CodigoCorSaidas);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new RomaneioCarga(); }
        }
    }
}
