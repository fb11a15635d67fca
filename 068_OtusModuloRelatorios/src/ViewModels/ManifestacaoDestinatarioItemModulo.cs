/*
 * Defines a report-module entry that supplies an icon, a colour built from a loaded colour code
 * and a module object, and registers one listing report into the inherited Relatorios collection
 * when CriarRelatorios runs.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ManifestacaoDestinatario;
using ICor = MelriRa.Infrastructure.Crosscutting.Interfaces.ICor;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class ManifestacaoDestinatarioItemModulo : ItemModulo
    {
        public override IIcone Icone => new IconeManifestacaoDestinatario();
        /// <summary>
        /// Each read builds a new colour object and calls ConfiguracaoCores.Carregar() again, so it
        /// reflects the colour code loaded at that moment.
        /// </summary>
        public override ICor Cor => new CorSaida(ConfiguracaoCores.Carregar().CodigoCorEntradas);
        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new ManifestacaoDestinatario();
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaManifestacaoDestinatario());
        }
    }
}
