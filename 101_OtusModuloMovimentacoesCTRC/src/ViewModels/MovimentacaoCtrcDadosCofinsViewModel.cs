/*
 * Edits the COFINS section of a CTRC movement DTO. ProjectedAsViewModel copies the DTO's COFINS
 * situation, rate, calculation base and amount into bindable properties. The user edits them, or
 * picks a situation from a selection list, and AtualizarDto writes the same four values back. The
 * properties named Icms hold the COFINS values.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcDadosCofinsViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        /// <summary>
        /// A new parameter is built on each read. The selection list named in the first argument
        /// reports the chosen situation through the callback, which assigns Cst.
        /// </summary>
        public SelecaoCommandParameter<CSTPISCOFINSDto> CstIcmsCommandParameter => new("CSTPISCOFINSEntradaListaView", cst => Cst = cst, true);

        public CSTPISCOFINSDto Cst
        {
            get { return GetProperty(() => Cst); }
            // Setting Cst also raises change notification for CodigoCst, which has no setter and
            // is derived only from Cst.
            set { SetProperty(() => Cst, value, () => RaisePropertyChanged(() => CodigoCst)); }
        }

        [Required(ErrorMessage = "O campo 'CST COFINS' é obrigatório.")]
        public string CodigoCst
        {
            // Yields the situation code as text, or an empty string while Cst is null or the
            // null-object situation. Because Required rejects empty strings by default, validation
            // fails until a situation is chosen.
            get
            {
                if (!HelperObject.IsNull(Cst) && !HelperObject.Is<CSTPISCOFINSDtoNull>(Cst))
                    return Cst.Codigo.ToString();

                return string.Empty;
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


        public MovimentacaoCtrcDadosCofinsViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Cst = Dto.Cofins.CstPISCOFINS;
            PercentualIcms = ((TributacaoBaseDto)Dto.Cofins).Percentual;
            BaseCalculoIcms = ((TributacaoBaseDto)Dto.Cofins).ValorBaseCalculo;
            ValorIcms = ((TributacaoBaseDto)Dto.Cofins).Valor;            
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left untouched and the base update is skipped. A
            // null-object COFINS is swapped for a fresh PISCOFINSDto, so the four writes below
            // land on a real instance.
            if (dto is not MovimentacaoCtrcDto myDto) return;
            if (HelperObject.Is<PISCOFINSDtoNull>(myDto.Cofins))
                myDto.Cofins = new PISCOFINSDto();

            myDto.Cofins.CstPISCOFINS = Cst;
            myDto.Cofins.Percentual = PercentualIcms;
            myDto.Cofins.ValorBaseCalculo = BaseCalculoIcms;
            myDto.Cofins.Valor = ValorIcms;

            base.AtualizarDto(ref myDto);
        }
    }
}
