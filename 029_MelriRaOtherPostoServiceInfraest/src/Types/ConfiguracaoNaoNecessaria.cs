/*
 * Communication option that needs no settings; it only supplies its description and
 * XmlConfiguracaoNaoNecessaria as the type used to store it.
 */
using System;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class ConfiguracaoNaoNecessaria:TipoComunicacao
    {
        public override string Descricao { get { return "Configuração não necessária"; } }
        public override Type TipoXml { get { return typeof(XmlConfiguracaoNaoNecessaria); } }
    }
}
