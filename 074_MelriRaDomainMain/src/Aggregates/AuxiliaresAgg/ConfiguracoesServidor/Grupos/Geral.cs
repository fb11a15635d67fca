/*
 * Holds the general server settings group: proxy user, password, host and port, three raw images
 * and an image transition time, each with a protected setter. ObterProxy reads the four proxy
 * values and builds a web proxy from them.
 */
using System.Net;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Patterns;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class Geral : GrupoConfiguracaoServidor
    {
        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.ComUsuarioProxy)]
        public virtual UsuarioProxy UsuarioProxy { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.ComProxySenha)]
        public virtual SenhaProxy SenhaProxy { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.ComProxyHost)]
        public virtual EnderecoProxy EnderecoProxy { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.ComProxyPorta)]
        public virtual PortaProxy PortaProxy { get; protected set; }

        /// <summary>
        /// Raw image bytes with no ValorPadrao attribute, so unlike the proxy fields and the
        /// transition time they declare no default.
        /// </summary>
        public virtual byte[] ImagemPontoDeVenda1 { get; protected set; }
        public virtual byte[] ImagemPontoDeVenda2 { get; protected set; }
        public virtual byte[] ImagemPontoDeVenda3 { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.PersonalizacaoTelaVenda)]
        public virtual TempoParaTransicaoDaImagem TempoParaTransicaoDaImagem { get; protected set; }

        /// <summary>
        /// Each call builds a new Proxy from the current settings and returns its IWebProxy. A null
        /// UsuarioProxy, SenhaProxy, EnderecoProxy or PortaProxy throws a NullReferenceException.
        /// </summary>
        public virtual IWebProxy ObterProxy()
        {
            Proxy proxy = Proxy.Criar();
            // Each builder call's result is assigned back to proxy. The password is passed as
            // ValorDescifrado rather than Valor.
            proxy = proxy.ComUsuario(UsuarioProxy.Valor)
                .ComSenha(SenhaProxy.ValorDescifrado)
                .ComHost(EnderecoProxy.Valor)
                .ComPorta(PortaProxy.Valor);

            return proxy.ObterProxy();

        }
    }
}
