/*
 * Defines the Ctrc entry of the reports module. Its one report, CtrcsPorPeriodo, comes from the
 * entry-movement reports namespace. It uses the entries colour code, returns a MovimentacaoCtrc
 * module object on each read, and declares PessoaModulo as a dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class CtrcItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new CtrcsPorPeriodo());
            SetarModuleDependency("PessoaModulo");

        }

        public override IIcone Icone
        {
            get { return new IconeCtrc(); }
        }

        public override ICor Cor
        {
            get { return new CorEntrada(ConfiguracaoCores.Carregar().CodigoCorEntradas); }
        }

        public override Modulo Modulo
        {
            get { return new MovimentacaoCtrc(); }
        }
    }
}
