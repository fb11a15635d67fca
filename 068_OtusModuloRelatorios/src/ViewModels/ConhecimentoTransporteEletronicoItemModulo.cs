/*
 * Defines the reports-module entry for ConhecimentoTransporteEletronico. It uses the exit colour
 * code from the colour settings and builds a new icon and module object on each read.
 * CriarRelatorios adds the document list plus ApuracaoIcms and ApuracaoIcmsPorMovimentacao, then
 * declares PessoaModulo as a dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ConhecimentoTransporteEletronico;
namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class ConhecimentoTransporteEletronicoItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeCte(); }
        }

        public override ICor Cor
        {
            get { return new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.ConhecimentoTransporteEletronico(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaConhecimentoTransporteEletronico());
            Relatorios.Adicionar(new ApuracaoIcms());
            Relatorios.Adicionar(new ApuracaoIcmsPorMovimentacao());
            
            SetarModuleDependency("PessoaModulo");

        }
    }
}
