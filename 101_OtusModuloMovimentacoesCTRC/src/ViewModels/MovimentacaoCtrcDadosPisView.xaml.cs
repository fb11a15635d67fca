/*
 * Edits the PIS data of a CTRC movement: a chosen CST plus a percentage, a calculation base and a
 * value, all kept in the DTO's Pis object. ProjectedAsViewModel copies Dto.Pis into the bound
 * properties. The CST is picked from the CSTPISCOFINSEntradaListaView list. AtualizarDto copies
 * the edited values back into the Pis object of a MovimentacaoCtrcDto before the base update runs.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcDadosPisViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        public MovimentacaoCtrcDadosPisViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Each read builds a new parameter. Its callback assigns the selected CST, and through the
        /// Cst setter this also raises the change for CodigoCst.
        /// </summary>
        public SelecaoCommandParameter<CSTPISCOFINSDto> CstIcmsCommandParameter =>
            new SelecaoCommandParameter<CSTPISCOFINSDto>("CSTPISCOFINSEntradaListaView",
                cst => { Cst = cst; });

        public CSTPISCOFINSDto Cst
        {
            get { return GetProperty(() => Cst); }
            set { SetProperty(() => Cst, value, () => RaisePropertyChanged(() => CodigoCst)); }
        }

        [Required(ErrorMessage = "O campo 'CST PIS' é obrigatório.")]
        public string CodigoCst
        {
            get
            {
                // Gives an empty string when no CST is set or when it is the CSTPISCOFINSDtoNull
                // placeholder, so the Required rule reports the field as missing.
                return !HelperObject.IsNull(Cst) && !HelperObject.Is<CSTPISCOFINSDtoNull>(Cst)
                    ? Cst.Codigo.ToString()
                    : string.Empty;
            }
        }

        public decimal PercentualIcms
        {
            get { return GetProperty(() => PercentualIcms); }
            set { SetProperty(() => PercentualIcms, value); }
        }

        public decimal BaseCalculoIcms
        {
            get { return GetProperty(() => BaseCalculoIcms); }
            set { SetProperty(() => BaseCalculoIcms, value); }
        }

        public decimal ValorIcms
        {
            get { return GetProperty(() => ValorIcms); }
            set { SetProperty(() => ValorIcms, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Cst = Dto.Pis.CstPISCOFINS;
            PercentualIcms = Dto.Pis.Percentual;
            BaseCalculoIcms = Dto.Pis.ValorBaseCalculo;
            ValorIcms = Dto.Pis.Valor;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var ctrcDto = dto as MovimentacaoCtrcDto;
            if (HelperObject.IsNull(ctrcDto)) return;

            // A PISCOFINSDtoNull placeholder is replaced with a new PISCOFINSDto before the fields
            // are written, so the values are stored on a real object.
            if (HelperObject.Is<PISCOFINSDtoNull>(ctrcDto.Pis))
            {
                ctrcDto.Pis = new PISCOFINSDto();
            }

            ctrcDto.Pis.CstPISCOFINS = Cst;
            ctrcDto.Pis.Percentual = PercentualIcms;
            ctrcDto.Pis.ValorBaseCalculo = BaseCalculoIcms;
            ctrcDto.Pis.Valor = ValorIcms;
            base.AtualizarDto(ref ctrcDto);
        }
    }
}
