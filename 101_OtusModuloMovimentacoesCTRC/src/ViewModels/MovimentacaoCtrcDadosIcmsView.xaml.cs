/*
 * Edits the ICMS tax data of a CTRC movement: a chosen CST plus a percentage, a calculation base
 * and a tax value. ProjectedAsViewModel loads these four values from the DTO's Percentual object.
 * The user then changes them through the bound properties and a CST selection list. AtualizarDto
 * writes them back into a MovimentacaoCtrcDto and then calls the base class.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcDadosIcmsViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        public MovimentacaoCtrcDadosIcmsViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Each read builds a new parameter that names the CSTICMSListaView selection list. Its
        /// callback stores the picked CST, and the Cst setter then refreshes CodigoCst.
        /// </summary>
        public SelecaoCommandParameter<CSTICMSDto> CstIcmsCommandParameter =>
            new SelecaoCommandParameter<CSTICMSDto>("CSTICMSListaView", cst => { Cst = cst; });

        public CSTICMSDto Cst
        {
            get { return GetProperty(() => Cst); }
            // CodigoCst has no stored value of its own, so bindings and validation only see a new
            // CST because this setter raises its change.
            set { SetProperty(() => Cst, value, () => RaisePropertyChanged(() => CodigoCst)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST ICMS' é obrigatório.")]
        public string CodigoCst
        {
            get
            {
                // A null CST and the CSTICMSDtoNull placeholder both give an empty string, which
                // the Required attribute above rejects.
                return !HelperObject.IsNull(Cst) && !HelperObject.Is<CSTICMSDtoNull>(Cst)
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
            Cst = (CSTICMSDto) Dto.Percentual.SituacaoTributaria;
            PercentualIcms = Dto.Percentual.Percentual;
            BaseCalculoIcms = Dto.Percentual.ValorBaseCalculo;
            ValorIcms = Dto.Percentual.Valor;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var ctrcDto = dto as MovimentacaoCtrcDto;
            if (HelperObject.IsNull(ctrcDto)) return;

            // A PercentualDtoNull placeholder is swapped for a new PercentualDto, so the four
            // assignments below write to a real object and not to the placeholder.
            if (HelperObject.Is<PercentualDtoNull>(ctrcDto.Percentual))
            {
                ctrcDto.Percentual = new PercentualDto();
            }

            ctrcDto.Percentual.SituacaoTributaria = Cst;
            ctrcDto.Percentual.Percentual = PercentualIcms;
            ctrcDto.Percentual.ValorBaseCalculo = BaseCalculoIcms;
            ctrcDto.Percentual.Valor = ValorIcms;
            base.AtualizarDto(ref ctrcDto);
        }
    }
}
