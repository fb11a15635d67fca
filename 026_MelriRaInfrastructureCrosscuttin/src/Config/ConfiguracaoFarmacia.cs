/*
 * Stores, for each of three programmes, an on/off flag plus a send folder and a reply folder, all
 * filled through chained Com methods on one instance made by Criar. The flag and the folders are
 * independent: turning a programme off keeps its folders, and folders may be set while the flag is
 * false, so readers must check the flag themselves. Every property is a data member, so the whole
 * set survives data-contract serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Pharmacy benefit programmes (PBM) used by this terminal and the folders through which each
    /// exchanges its request and reply files.
    /// </summary>
    [DataContract]
    public class ConfiguracaoFarmacia
    {
        public static ConfiguracaoFarmacia Criar() => new ConfiguracaoFarmacia();

        /// <summary>
        /// False on a fresh instance; nothing here ties it to the folder values.
        /// </summary>
        [DataMember]
        public bool UtilizarEPharma { get; protected set; }

        /// <summary>
        /// Paths are kept as given, with no existence check or normalisation here.
        /// </summary>
        [DataMember]
        public string DiretorioEnvioEPharma { get; protected set; }

        [DataMember]
        public string DiretorioRespostaEPharma { get; protected set; }

        [DataMember]
        public bool UtilizarVidaLink { get; protected set; }

        [DataMember]
        public string DiretorioEnvioVidaLink { get; protected set; }

        [DataMember]
        public string DiretorioRespostaVidaLink { get; protected set; }

        [DataMember]
        public bool UtilizarPortalDrogaria { get; protected set; }

        [DataMember]
        public string DiretorioEnvioPortalDrogaria { get; protected set; }

        [DataMember]
        public string DiretorioRespostaPortalDrogaria { get; protected set; }

        public ConfiguracaoFarmacia ComUtilizarEPharma(bool utilizarEPharma)
        {
            UtilizarEPharma = utilizarEPharma;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioEnvioEPharma(string diretorioEnvioEPharma)
        {
            DiretorioEnvioEPharma = diretorioEnvioEPharma;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioRespostaEPharma(string diretorioRespostaEPharma)
        {
            DiretorioRespostaEPharma = diretorioRespostaEPharma;
            return this;
        }

        /// <summary>
        /// VidaLink follows the same flag, send folder and reply folder pattern as EPharma, with
        /// its own setters.
        /// </summary>
        public ConfiguracaoFarmacia ComUtilizarVidaLink(bool utilizarVidaLink)
        {
            UtilizarVidaLink = utilizarVidaLink;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioEnvioVidaLink(string diretorioEnvioVidaLink)
        {
            DiretorioEnvioVidaLink = diretorioEnvioVidaLink;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioRespostaVidaLink(string diretorioRespostaVidaLink)
        {
            DiretorioRespostaVidaLink = diretorioRespostaVidaLink;
            return this;
        }

        /// <summary>
        /// Portal Drogaria repeats that pattern; setting one programme never touches another
        /// programme's properties.
        /// </summary>
        public ConfiguracaoFarmacia ComUtilizarPortalDrogaria(bool utilizarPortalDrogaria)
        {
            UtilizarPortalDrogaria = utilizarPortalDrogaria;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioEnvioPortalDrogaria(string diretorioEnvioPortalDrogaria)
        {
            DiretorioEnvioPortalDrogaria = diretorioEnvioPortalDrogaria;
            return this;
        }

        public ConfiguracaoFarmacia ComDiretorioRespostaPortalDrogaria(string diretorioRespostaPortalDrogaria)
        {
            DiretorioRespostaPortalDrogaria = diretorioRespostaPortalDrogaria;
            return this;
        }
    }
}
