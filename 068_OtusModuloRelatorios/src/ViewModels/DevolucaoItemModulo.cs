/*
 * Defines the returns entry of the reports module, with DevolucoesPorPeriodo as its one report and
 * PessoaModulo as its dependency. Each read of Icone, Cor or Modulo creates a new object. Cor
 * reloads the colour settings and uses the exit colour code.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Devolucao;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class DevolucaoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new DevolucoesPorPeriodo());

            SetarModuleDependency("PessoaModulo");

        }
        public override IIcone Icone
        {
            get { return new IconeDevolucao(); }
        }

        public override ICor Cor
        {
            get { return new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Devolucao(); }
        }
    }
}
