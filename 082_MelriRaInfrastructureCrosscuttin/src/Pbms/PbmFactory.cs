/*
 * Builds the PbmService for the chosen PBM, taking that PBM's send and response directories from
 * the pharmacy configuration and the sequence number set on the factory. The setters can run in
 * any order and only store values; they are all read by Criar.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Config;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class PbmFactory
    {
        private ConfiguracaoFarmacia _configuracaoFarmacia;
        /// <summary>
        /// Stays 0 when SetarNumeroSequencial is not called, and that 0 is then passed to the
        /// service.
        /// </summary>
        private int _numeroSequencial;
        private TipoPbm _tipoPbm;

        public PbmFactory SetarPbm(TipoPbm tipoPbm)
        {
            _tipoPbm = tipoPbm;
            return this;
        }

        public PbmFactory SetarNumeroSequencial(int numeroSequencial)
        {
            _numeroSequencial = numeroSequencial;
            return this;
        }

        public PbmFactory SetarConfiguracaoFarmacia(ConfiguracaoFarmacia configuracaoFarmacia)
        {
            _configuracaoFarmacia = configuracaoFarmacia;
            return this;
        }

        /// <summary>
        /// Each call returns a new service. A TipoPbm other than EPharma, VidaLink or
        /// PortalDrogaria throws.
        /// </summary>
        public PbmService Criar()
        {
            switch (_tipoPbm)
            {
                case TipoPbm.EPharma:
                    return new EPharmaService(_configuracaoFarmacia.DiretorioEnvioEPharma, _configuracaoFarmacia.DiretorioRespostaEPharma, _numeroSequencial);
                case TipoPbm.VidaLink:
                    return new VidaLinkService(_configuracaoFarmacia.DiretorioEnvioVidaLink, _configuracaoFarmacia.DiretorioRespostaVidaLink, _numeroSequencial);
                case TipoPbm.PortalDrogaria:
                    return new PortalDrogariaService(_configuracaoFarmacia.DiretorioEnvioPortalDrogaria, _configuracaoFarmacia.DiretorioRespostaPortalDrogaria, _numeroSequencial);
                default:
                    throw new Exception("Pbm não implementado!");
            }
        }
    }
}
