/*
 * Defines the rental entry of the reports module, with a new icon, registration colour and Locacao
 * module object on each read. CriarRelatorios adds four reports (rentals by date, rentals by
 * object, and return and start forecasts) in insertion order. It then declares the person and
 * object modules as dependencies in two separate calls.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Locacao;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class LocacaoItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeLocacao(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Locacao(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new LocacoesPorData());
            Relatorios.Adicionar(new LocacoesPorObjeto());
            Relatorios.Adicionar(new PrevisaoDevolucaoLocacao());
            Relatorios.Adicionar(new PrevisaoInicioLocacao());
            SetarModuleDependency("PessoaModulo");
            SetarModuleDependency("ObjetoModulo");
        }
    }
}
