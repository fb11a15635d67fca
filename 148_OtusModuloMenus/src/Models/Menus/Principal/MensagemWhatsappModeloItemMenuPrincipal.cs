/*
 * Menu item that hands ItemMenuPrincipal a Secundario classification, its icon and three literal
 * strings together with the caller's group and services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class MensagemWhatsappModeloItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The constructor body is empty.
        /// </summary>
        public MensagemWhatsappModeloItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMensagemWhatsappModelo(), "Modelos de mensagem WhatsApp", "MensagemWhatsappModeloModulo", "MensagensWhatsappModeloView", tilesService, acessoRapidoService)
        { }
    }
}
