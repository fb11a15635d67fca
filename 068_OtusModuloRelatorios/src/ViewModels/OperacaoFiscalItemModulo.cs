/*
 * Registers three reports for the fiscal operation item with no conditions and names
 * OperacaoFiscalModulo as its only dependency. The icon, colour and module overrides each build a
 * new object on every read.
 */
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Cfop;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Style;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class OperacaoFiscalItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ItensMovimentadosPorCfop());
            Relatorios.Adicionar(new TotalizacaoPorCfop());
            Relatorios.Adicionar(new ListaCadastroCfop());

            SetarModuleDependency("OperacaoFiscalModulo");
        }

        public override MelriRa.Infrastructure.Crosscutting.Interfaces.IIcone Icone => new IconeCfop();

        /// <summary>
        /// Uses the CodigoCorCadastros colour, which ConfiguracaoCores.Carregar() reads again each
        /// time Cor is accessed.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.ICor Cor => new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros);

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new OperacaoFiscal();
    }
}
