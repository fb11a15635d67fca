/*
 * Adds the seller-client relation and clients-by-seller reports with no conditions and declares a
 * dependency on the person module only. The icon, cadastro color and module getters build a new
 * object on every read, reloading the color code through ConfiguracaoCores each time.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.RelacaoVendedorCliente;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RelacaoVendedorClienteItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new RelacaoVendedorClientes());
            Relatorios.Adicionar(new ClientesPorVendedor());
            SetarModuleDependency("PessoaModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeRelacaoVendedorCliente(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.RelacaoVendedorCliente(); }
        }
    }
}
