/*
 * Registers the single Transferencias report and declares ContaModulo as its dependency. It also
 * supplies the transfer icon, financial colour and module object, and each getter builds a new
 * object on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Transferencia;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class TransferenciaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new Transferencias());
            // The dependency is declared right after the only report is added, and nameof gives
            // the string ContaModulo.
            SetarModuleDependency(new[] { nameof(ContaModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeTransferencia(); }
        }

        public override ICor Cor
        {
            get
            {
                // Of the items here, only this one uses CorFinanceiro with CodigoCorFinanceiros.
                var config = ConfiguracaoCores.Carregar();
                return new CorFinanceiro(config.CodigoCorFinanceiros);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new Transferencia(); }
        }
    }
}
