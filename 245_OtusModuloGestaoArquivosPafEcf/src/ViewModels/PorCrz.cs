/*
 * Option view model that selects Z reductions by a CRZ range over an ArquivoReducaoZ DTO. It
 * carries Codigo 1 and the label "Por CRZ", and ProjectedAsViewModel defaults both ends of the
 * range to 1. AtualizarDto copies both bounds, sets isPorCrz to true and then passes the DTO to
 * the base class.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class PorCrz : ViewModelDtoBase<ArquivoReducaoZ>, ITipo
    {
        public PorCrz(ArquivoReducaoZ dto)
            : base(dto)
        {
            Codigo = 1;
            Descricao = "Por CRZ";
        }

        public int CrzInicial
        {
            get { return this.GetProperty(() => CrzInicial); }
            set { this.SetProperty(() => CrzInicial, value); }
        }

        public int CrzFinal
        {
            get { return this.GetProperty(() => CrzFinal); }
            set { this.SetProperty(() => CrzFinal, value); }
        }

        public int Codigo
        {
            get { return this.GetProperty(() => Codigo); }
            set { this.SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return this.GetProperty(() => Descricao); }
            set { this.SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.CrzInicial = 1;
            this.CrzFinal = 1;
        }

        public override void AtualizarDto<Dto>(ref Dto dto)
        {
            var dat = dto as ArquivoReducaoZ;
            // When the DTO is not an ArquivoReducaoZ, nothing is written, not even the isPorCrz
            // flag, and the base update is skipped.
            if (HelperObject.IsNull(dat))
                return;

            dat.CrzInicial = CrzInicial;
            dat.CrzFinal = CrzFinal;
            // The flag is set on every successful update, together with the bounds, before the
            // base class receives the DTO.
            dat.isPorCrz = true;
            base.AtualizarDto(ref dat);
        }
    }
}
