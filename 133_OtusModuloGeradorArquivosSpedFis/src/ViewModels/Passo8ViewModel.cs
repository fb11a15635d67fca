/*
 * Backs the eighth wizard step as a pair of opposite IPI flags: ProjectedAsViewModel sets them
 * from Dto.ContribuinteIpi, and AtualizarDto stores only EscriturarIpi back into a dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo8ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        #region PROPRIEDADES

        public bool EscriturarIpi { get { return GetProperty(() => EscriturarIpi); } set { SetProperty(() => EscriturarIpi, value); } }

        public bool NaoEscriturarIpi { get { return GetProperty(() => NaoEscriturarIpi); } set { SetProperty(() => NaoEscriturarIpi, value); } }
        #endregion

        #region CONSTRUTORES


        public Passo8ViewModel(GeradorArquivoSpedFiscalDto dto) : base(dto)
        {
            
        }

        #endregion

        #region METODOS

        public override void ProjectedAsViewModel()
        {
            // Exactly one of the two flags ends up true.
            if (Dto.ContribuinteIpi)
            {
                EscriturarIpi = true;
                NaoEscriturarIpi = false;
            }
            else
            {
                EscriturarIpi = false;
                NaoEscriturarIpi = true;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto of any other type is ignored, and the base update is not called.
            var t = dto as GeradorArquivoSpedFiscalDto;
            if (HelperObject.IsNull(t))
                return;
            // NaoEscriturarIpi is not read here; only EscriturarIpi decides ContribuinteIpi.
            t.ContribuinteIpi = EscriturarIpi;
            base.AtualizarDto(ref t);
        }
        #endregion

    }
}
