/*
 * Defines a report-module entry with its icon, a colour from the loaded outgoing colour code and
 * its module object. CriarRelatorios adds one listing report and then declares which other module
 * this entry depends on.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ManifestoEletronicoDocumentoFiscal;
using ICor = MelriRa.Infrastructure.Crosscutting.Interfaces.ICor;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class ManifestoEletronicoDocumentoFiscalItemModulo : ItemModulo
    {
        public override IIcone Icone => new IconeMDFe();
        public override ICor Cor => new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas);
        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new ManifestoEletronicoDocumentoFiscal();
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaManifestoEletronicoDocumentoFiscal());
            // The dependency is given through nameof, so renaming or removing PessoaModulo without
            // updating this line fails to compile instead of leaving a stale string.
            SetarModuleDependency(nameof(PessoaModulo));
        }
    }
}
