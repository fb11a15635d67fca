/*
 * Registers the fuel-station reports for the report module, all of them without conditions, and
 * declares dependencies on the person and tank/pump/nozzle modules. The icon, output color and
 * module getters each return a new object per read, and the color code is loaded from
 * ConfiguracaoCores every time.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.PostoCombustivel;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PostoItemModulo : ItemModulo
    {
        /// <summary>
        /// There are no DadosSistema checks here, so every configuration that builds this item gets
        /// the same eleven reports.
        /// </summary>
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new AbastecimentosPorFrentista());
            Relatorios.Adicionar(new AbastecimentosPorFrentista40Colunas());
            Relatorios.Adicionar(new Afericoes());
            Relatorios.Adicionar(new VolumesRegistradosEFaturados());
            Relatorios.Adicionar(new MovimentacoesPorAbastecimento());
            Relatorios.Adicionar(new AbastecimentosPorBico());
            Relatorios.Adicionar(new TanquesBombasBicos());

            Relatorios.Adicionar(new AbastecimentoPorClientePlaca());
            Relatorios.Adicionar(new ResumoPerdasGanhos());
            Relatorios.Adicionar(new ResumoTanques());
            Relatorios.Adicionar(new ResumoPeriodo());
            // Both dependencies are passed in one call as separate module name strings.
            SetarModuleDependency("PessoaModulo", "TanqueBombaBicoModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeTanqueBombaBico(); }
        }

        public override ICor Cor
        {
            get { return new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.PostoCombustivel(); }
        }
    }
}
