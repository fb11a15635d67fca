/*
 * Defines the bank-slip entry of the reports module. It has the single ListaBoletos report and a
 * dependency on ContaModulo, and Icone, Cor and Modulo each create a new object on every read.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Boletos;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class BoletosItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeBoleto(); }
        }

        public override ICor Cor
        {
            // Reads the colour settings on each access and passes the financial colour code to
            // CorAuxiliares.
            get { return new CorAuxiliares(ConfiguracaoCores.Carregar().CodigoCorFinanceiros); }
        }
        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.GestaoBoleto(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaBoletos());

            SetarModuleDependency("ContaModulo");
        }

    }
}
