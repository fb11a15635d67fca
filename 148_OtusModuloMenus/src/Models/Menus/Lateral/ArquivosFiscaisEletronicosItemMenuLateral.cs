/*
 * Side-menu entry for the fiscal group. Besides the items the base loads from the profile, it adds
 * extra items when published events arrive after construction.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using MelriRa.Infrastructure.Crosscutting.Event;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models.Icones;
    using Infraestrutura.Models.Sessoes;
    using Principal;
    using Services;

    public class ArquivosFiscaisEletronicosItemMenuLateral : ItemMenuLateral
    {
        #region Construtores

        public ArquivosFiscaisEletronicosItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, IEventPublisher eventPublisher, string codigoCor) : base(new ArquivosFiscaisEletronicos(codigoCor), new IconeArquivosFiscaisEletronicos(), sessao, tilesService, acessoRapidoService)
        {
            // A handler for the web-service test event adds the PAF-ECF management item only when
            // the test reports Ativo; each such delivery adds a new item.
            eventPublisher.GetEvent<TestouWebServiceAtivoEvent>(testouEvent =>
            {
                if (testouEvent.Ativo)
                {
                    Adicionar(new GestaoArquivoPafEcfItemMenuPrincipal(Grupo, tilesService, acessoRapidoService));
                }
            });

            // This event's content is not checked: every delivery adds the ICMS ST devolution file
            // generator item.
            eventPublisher.GetEvent<HabilitarModuloEspecificoRSEvent>(testouEvent =>
            {
                Adicionar(new GeradorArquivoDevolucaoIcmsStSimplesNacionalItemMenuPrincipal(Grupo, tilesService, acessoRapidoService));
            });
        }

        #endregion
    }
}
