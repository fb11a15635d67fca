/*
 * Holds pharmacy integration settings for three partners (e-Pharma, VidaLink and Portal da
 * Drogaria), each with an on/off flag plus send and response directories. The constructor creates
 * the nine titled child view models. ProjectedAsViewModel copies the wrapped ConfiguracaoFarmacia
 * values into them, and RetornarConfiguracao builds a fresh ConfiguracaoFarmacia from their
 * current values. The children are written through their Valor properties, so they must exist
 * before projection, and the constructor creates them. When no integration is switched on,
 * RetornarConfiguracao yields null instead of an object.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System.ComponentModel.DataAnnotations;
using Otus.Modulo.Configuracoes.Validacoes;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// The wrapped ConfiguracaoFarmacia is only read, in ProjectedAsViewModel; RetornarConfiguracao
    /// does not modify it and creates a new instance instead.
    /// </summary>
    public class FarmaciaViewModel : ViewModelDtoBase<ConfiguracaoFarmacia>
    {
        #region Construtores


        public FarmaciaViewModel(ConfiguracaoFarmacia farmacia)
            : base(farmacia)
        {
            // Only the captions are set here; the values come later from ProjectedAsViewModel.
            UtilizarEPharma = new BoleanoViewModel(new BoleanoDto { Titulo = "Utilizar e-Pharma" });
            UtilizarVidaLink = new BoleanoViewModel(new BoleanoDto { Titulo = "Utilizar VidaLink" });
            UtilizarPortalDrogaria = new BoleanoViewModel(new BoleanoDto { Titulo = "Utilizar Portal da Drogaria" });
            // Each directory field is built from a TextoDto carrying its caption, and its Valor is
            // later filled with the stored path.
            DiretorioEnvioEPharma = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de envio e-Pharma" });
            DiretorioRespostaEPharma = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de resposta e-Pharma" });
            DiretorioEnvioVidaLink = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de envio VidaLink" });
            DiretorioRespostaVidaLink = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de resposta VidaLink" });
            DiretorioEnvioPortalDrogaria = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de envio Portal da Drogaria" });
            DiretorioRespostaPortalDrogaria = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de resposta Portal da Drogaria" });
        }

        #endregion

        #region Properties

        
        public SelecaoDiretorioViewModel DiretorioEnvioEPharma
        {
            get { return GetProperty(() => DiretorioEnvioEPharma); }
            set { SetProperty(() => DiretorioEnvioEPharma, value); }
        }

        public SelecaoDiretorioViewModel DiretorioRespostaEPharma
        {
            get { return GetProperty(() => DiretorioRespostaEPharma); }
            set { SetProperty(() => DiretorioRespostaEPharma, value); }
        }

        public BoleanoViewModel UtilizarEPharma
        {
            get { return GetProperty(() => UtilizarEPharma); }
            set { SetProperty(() => UtilizarEPharma, value); }
        }

        public BoleanoViewModel UtilizarVidaLink
        {
            get { return GetProperty(() => UtilizarVidaLink); }
            set { SetProperty(() => UtilizarVidaLink, value); }
        }        

        public SelecaoDiretorioViewModel DiretorioEnvioVidaLink
        {
            get { return GetProperty(() => DiretorioEnvioVidaLink); }
            set { SetProperty(() => DiretorioEnvioVidaLink, value); }
        }

        public SelecaoDiretorioViewModel DiretorioRespostaVidaLink
        {
            get { return GetProperty(() => DiretorioRespostaVidaLink); }
            set { SetProperty(() => DiretorioRespostaVidaLink, value); }
        }

        public BoleanoViewModel UtilizarPortalDrogaria
        {
            get { return GetProperty(() => UtilizarPortalDrogaria); }
            set { SetProperty(() => UtilizarPortalDrogaria, value); }
        }

        public SelecaoDiretorioViewModel DiretorioEnvioPortalDrogaria
        {
            get { return GetProperty(() => DiretorioEnvioPortalDrogaria); }
            set { SetProperty(() => DiretorioEnvioPortalDrogaria, value); }
        }

        public SelecaoDiretorioViewModel DiretorioRespostaPortalDrogaria
        {
            get { return GetProperty(() => DiretorioRespostaPortalDrogaria); }
            set { SetProperty(() => DiretorioRespostaPortalDrogaria, value); }
        }

        #endregion

        #region Métodos Públicos

        public override void ProjectedAsViewModel()
        {
            // Without a wrapped configuration nothing is copied, and the children keep the state
            // they were given in the constructor.
            if (Dto == null)
            {
                return;
            }

            // Each partner's send directory, response directory and flag are copied as a group
            // from the matching Dto members.
            DiretorioEnvioEPharma.Valor = Dto.DiretorioEnvioEPharma;
            DiretorioRespostaEPharma.Valor = Dto.DiretorioRespostaEPharma;
            UtilizarEPharma.Valor = Dto.UtilizarEPharma;

            DiretorioEnvioVidaLink.Valor = Dto.DiretorioEnvioVidaLink;
            DiretorioRespostaVidaLink.Valor = Dto.DiretorioRespostaVidaLink;
            UtilizarVidaLink.Valor = Dto.UtilizarVidaLink;

            DiretorioEnvioPortalDrogaria.Valor = Dto.DiretorioEnvioPortalDrogaria;
            DiretorioRespostaPortalDrogaria.Valor = Dto.DiretorioRespostaPortalDrogaria;
            UtilizarPortalDrogaria.Valor = Dto.UtilizarPortalDrogaria;
        }

        public ConfiguracaoFarmacia RetornarConfiguracao()
        {
            // Returns null only when all three flags are false; for example, e-Pharma off,
            // VidaLink off and Portal da Drogaria on still builds a full object.
            if (!this.UtilizarEPharma.Valor && !this.UtilizarVidaLink.Valor && !this.UtilizarPortalDrogaria.Valor)
                return null;

            // Every directory is copied even for disabled partners, so a switched-off integration
            // keeps its paths in the returned configuration.
            return ConfiguracaoFarmacia
                .Criar()
                .ComDiretorioEnvioEPharma(DiretorioEnvioEPharma.Valor)
                .ComDiretorioRespostaEPharma(DiretorioRespostaEPharma.Valor)
                .ComUtilizarEPharma(UtilizarEPharma.Valor)
                .ComUtilizarVidaLink(UtilizarVidaLink.Valor)
                .ComDiretorioEnvioVidaLink(DiretorioEnvioVidaLink.Valor)
                .ComDiretorioRespostaVidaLink(DiretorioRespostaVidaLink.Valor)
                .ComDiretorioEnvioPortalDrogaria(DiretorioEnvioPortalDrogaria.Valor)
                .ComDiretorioRespostaPortalDrogaria(DiretorioRespostaPortalDrogaria.Valor)
                .ComUtilizarPortalDrogaria(UtilizarPortalDrogaria.Valor);
        }


        #endregion
    }
}
