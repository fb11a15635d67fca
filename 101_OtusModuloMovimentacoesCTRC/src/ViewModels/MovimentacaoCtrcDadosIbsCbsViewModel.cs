/*
 * Edits the IBS/CBS tax-reform section of a CTRC movement DTO. ProjectedAsViewModel copies the
 * situation, the state and municipal IBS rates, the CBS rate, the calculation base and the three
 * amounts into bindable properties. AtualizarDto writes the same eight values back to
 * PercentualReformaTributaria. Cst can also be set from a selection list through
 * CstIbsCbsCommandParameter.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Infraestrutura.Commands;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcDadosIbsCbsViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        /// <summary>
        /// A new parameter is built on each read. The chosen situation arrives through the callback
        /// and is stored in Cst.
        /// </summary>
        public SelecaoCommandParameter<CSTIBSCBSDto> CstIbsCbsCommandParameter => new("CSTIBSCBSListaView", cst => Cst = cst, true);

        public CSTIBSCBSDto Cst
        {
            get { return GetProperty(() => Cst); }
            // The callback raises change notification for CodigoCst, whose value depends only on
            // Cst.
            set { SetProperty(() => Cst, value, () => RaisePropertyChanged(() => CodigoCst)); }
        }

        public string CodigoCst
        {
            get
            {
                // Returns an empty string for a null or null-object situation. Otherwise the code
                // is read through the SituacaoTributariaReformaTributariaDto view of the value.
                // Unlike the COFINS screen, no Required rule is placed on this code.
                if (!HelperObject.IsNull(Cst) && !HelperObject.Is<CSTIBSCBSDtoNull>(Cst))
                    return ((SituacaoTributariaReformaTributariaDto)Cst).Codigo.ToString();

                return string.Empty;
            }
        }


        public decimal PercentualIbs
        {
            get { return GetProperty(() => PercentualIbs); }
            set { SetProperty(() => PercentualIbs, value); }
        }

        public decimal PercentualIbsMunicipio
        {
            get { return GetProperty(() => PercentualIbsMunicipio); }
            set { SetProperty(() => PercentualIbsMunicipio, value); }
        }

        public decimal PercentualCbs
        {
            get { return GetProperty(() => PercentualCbs); }
            set { SetProperty(() => PercentualCbs, value); }
        }

        public decimal BaseCalculo
        {
            get { return GetProperty(() => BaseCalculo); }
            set { SetProperty(() => BaseCalculo, value); }
        }

        public decimal ValorIbs
        {
            get { return GetProperty(() => ValorIbs); }
            set { SetProperty(() => ValorIbs, value); }
        }

        public decimal ValorIbsMunicipio
        {
            get { return GetProperty(() => ValorIbsMunicipio); }
            set { SetProperty(() => ValorIbsMunicipio, value); }
        }

        public decimal ValorCbs
        {
            get { return GetProperty(() => ValorCbs); }
            set { SetProperty(() => ValorCbs, value); }
        }

        public MovimentacaoCtrcDadosIbsCbsViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // The stored situation is cast to CSTIBSCBSDto before it reaches Cst. The CBS amount
            // comes from ValorCbsUf. The base is read through the TributacaoBaseDto view, while
            // AtualizarDto writes it directly.
            Cst = (CSTIBSCBSDto)Dto.PercentualReformaTributaria.SituacaoTributaria;
            PercentualIbs = Dto.PercentualReformaTributaria.AliquotaIbsUf;
            PercentualIbsMunicipio = Dto.PercentualReformaTributaria.AliquotaIbsMunicipio;
            PercentualCbs = Dto.PercentualReformaTributaria.AliquotaCbs;
            ValorIbs = Dto.PercentualReformaTributaria.ValorIbsUf;
            ValorIbsMunicipio = Dto.PercentualReformaTributaria.ValorIbsMunicipio;
            ValorCbs = Dto.PercentualReformaTributaria.ValorCbsUf;
            BaseCalculo = ((TributacaoBaseDto)Dto.PercentualReformaTributaria).ValorBaseCalculo;

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (dto is not MovimentacaoCtrcDto myDto) return;
            // Any other DTO type returns without changes and without calling the base. A
            // null-object reform section is replaced by a new PercentualReformaTributariaDto
            // before the writes, so the fields are set on a real instance.
            if (HelperObject.Is<PercentualReformaTributariaDtoNull>(myDto.PercentualReformaTributaria))
                myDto.PercentualReformaTributaria = new PercentualReformaTributariaDto();

            myDto.PercentualReformaTributaria.SituacaoTributaria = Cst;
            myDto.PercentualReformaTributaria.AliquotaIbsUf = PercentualIbs;
            myDto.PercentualReformaTributaria.AliquotaIbsMunicipio = PercentualIbsMunicipio;
            myDto.PercentualReformaTributaria.AliquotaCbs = PercentualCbs;
            myDto.PercentualReformaTributaria.ValorBaseCalculo = BaseCalculo;
            myDto.PercentualReformaTributaria.ValorIbsUf = ValorIbs;
            myDto.PercentualReformaTributaria.ValorIbsMunicipio = ValorIbsMunicipio;
            myDto.PercentualReformaTributaria.ValorCbsUf = ValorCbs;

            
            // The base update runs only after all eight fields are in place.
            base.AtualizarDto(ref myDto);
        }


    }
}
