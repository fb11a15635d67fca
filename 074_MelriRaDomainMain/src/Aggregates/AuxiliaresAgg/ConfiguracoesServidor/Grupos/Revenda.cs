/*
 * Holds a reseller's identity, contact data and a few behaviour settings as a server settings
 * group, with no logic of its own. Some properties declare a default through ValorPadrao, given
 * either as a literal or as a named ValoresPadrao entry.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Patterns;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class Revenda : GrupoConfiguracaoServidor
    {
        public virtual string RazaoSocial { get; protected set; }
        public virtual string Contato { get; protected set; }
        public virtual string Email { get; protected set; }

        /// <summary>
        /// The declared default for this flag is true.
        /// </summary>
        [ValorPadrao(true)]
        public virtual bool ReceberEmailDeSuporte { get; protected set; }
        [ValorPadrao("http://www.revenda.example")]
        public virtual string Site { get; protected set; }
        public virtual string Telefone { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.ImagemFundoConfiguracao)]
        public virtual byte[] ImagemFundo { get; protected set; }

        /// <summary>
        /// C# attribute arguments cannot be DateTime constants, so the default comes from a named
        /// entry instead of a literal.
        /// </summary>
        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.InicioEnvioArquivoBlocoX)]
        public virtual DateTime DataInicioEnvioArquivosBlocoX { get; protected set; }

        [ValorPadrao("99999999000199")]
        public virtual string Cnpj { get; protected set; }

        [ValorPadrao(ValorPadraoAttribute.ValoresPadrao.MensagemRetornoSucessoEnvioSolicitacao)]
        public virtual string MensagemRetornoSucessoEnvioSolicitacao { get; protected set; }

        /// <summary>
        /// Neither flag below carries ValorPadrao, so no default is declared here beyond a bool's
        /// own false.
        /// </summary>
        public virtual bool BloquearAlteracaoCodigoInterno { get; protected set; }

        public virtual bool UtilizarMasterRemote { get; protected set; }
    }
}
