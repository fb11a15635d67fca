/*
 * Defines the animals entry of the reports module. On each read it returns a new icon, a
 * registration colour taken from the colour settings, and the Animal module object.
 * CriarRelatorios adds five reports and names the person and animal modules as dependencies.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Animal;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class AnimaisItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeAnimal(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Animal(); }
        }

        protected override void CriarRelatorios()
        {
            // No Ordenar call follows, unlike the room-grouping entry, so this insertion order is
            // left as is.
            Relatorios.Adicionar(new ListaAnimais());          
            Relatorios.Adicionar(new ListaVacinacoes());

            Relatorios.Adicionar(new ListaConsultas());
            Relatorios.Adicionar(new Aniversariantes());
            Relatorios.Adicionar(new ListaInternacoes());

            SetarModuleDependency("PessoaModulo");
            SetarModuleDependency("AnimalModulo");

        }
    }
}
