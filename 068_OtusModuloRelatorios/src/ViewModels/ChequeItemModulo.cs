/*
 * Defines the cheque entry of the reports module. A new icon, a financial colour from the colour
 * settings and the Cheque module object are returned on each read. CriarRelatorios adds three
 * cheque reports by situation (received, issued and summary) and names PessoaModulo as the only
 * dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Cheque;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class ChequeItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ChequesRecebidosPorSituacao());
            Relatorios.Adicionar(new ChequesEmitidosPorSituacao());
            Relatorios.Adicionar(new ResumoChequesPorSituacao());

            SetarModuleDependency("PessoaModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeCheque(); }
        }

        public override ICor Cor
        {
            get { return new CorFinanceiro(ConfiguracaoCores.Carregar().CodigoCorFinanceiros); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Cheque(); }
        }
    }
}
