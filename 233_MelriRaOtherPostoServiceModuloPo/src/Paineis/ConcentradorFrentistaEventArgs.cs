/*
 * Event data that pairs a ConfiguracaoPosto with frentista key/value pairs, which
 * ConfiguracaoFormulario reads to decide whether to build a frentista tab.
 */
using System;
using System.Collections.Generic;
using MelriRa.Other.PostoService.Infraestrutura;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class ConcentradorFrentistaEventArgs : EventArgs
    {
        public ConcentradorFrentistaEventArgs(ConfiguracaoPosto configuracaoPosto,
            IEnumerable<KeyValuePair<string, string>> frentistas)
        {
            ConfiguracaoPosto = configuracaoPosto;
            // May be null; the handler checks this before creating a tab.
            Frentistas = frentistas;
        }

        public ConfiguracaoPosto ConfiguracaoPosto { get; }
        public IEnumerable<KeyValuePair<string, string>> Frentistas { get; }
    }
}
