/*
 * Edits a federal taxation: a description, an active flag, and references to one IPI taxation and
 * one PIS/COFINS taxation picked from their list views. Each pick goes through a selection command
 * parameter whose callback assigns the chosen DTO. The matching property setter then raises a
 * change for its description property, which is the value the Required checks read.
 * ProjectedAsViewModel and AtualizarDto copy the same four values between the view model and the
 * DTO, and CriarFormulario builds the form from Dto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesFederais.Views;
using Otus.Modulo.TributacoesFederais.Views.PisCofins;

namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    public class TributacaoFederalViewModel : ViewModelAtivoBase<TributacaoFederalDto> , IViewModelPrincipal
    {
        public TributacaoFederalViewModel()
        {
            
        }

        public TributacaoFederalViewModel(TributacaoFederalDto dto)
            :base(dto)
        {
            
        }

        public SelecaoCommandParameter<TributacaoIpiDto> TributacaoIpiCommandParameter
        {
            get
            {                
                // A new parameter is built on each read, and its callback stores the chosen DTO in
                // TributacaoIpi.
                return new SelecaoCommandParameter<TributacaoIpiDto>("TributacaoIpiListaView",
                    tributacaoIpi =>
                    {
                        TributacaoIpi = tributacaoIpi;
                    }, true);
            }
        }

        public SelecaoCommandParameter<TributacaoPisCofinsDto> TributacaoPisCofinsCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TributacaoPisCofinsDto>("TributacaoPISCOFINSListaView",
                    tributacaoPisCofins =>
                    {
                        TributacaoPisCofins = tributacaoPisCofins;
                    }, true);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public virtual TributacaoIpiDto TributacaoIpi
        {
            get { return GetProperty(() => TributacaoIpi); }
            // Raising TributacaoIpiDescricao here keeps the shown description and its Required
            // check current after each new pick.
            set { SetProperty(() => TributacaoIpi, value, () => RaisePropertyChanged(() => TributacaoIpiDescricao)); }
        }

        [Required(ErrorMessage = "O campo 'IPI' é obrigatório.")]
        public string TributacaoIpiDescricao
        {
            get
            {
                // Returns null when no IPI taxation is set or its description is blank, so the
                // field counts as missing.
                return !HelperObject.IsNull(TributacaoIpi) && !string.IsNullOrWhiteSpace(TributacaoIpi.Descricao)
                    ? TributacaoIpi.Descricao
                    : null;
            }
        }

        public virtual TributacaoPisCofinsDto TributacaoPisCofins
        {
            get { return GetProperty(() => TributacaoPisCofins); }
            set { SetProperty(() => TributacaoPisCofins, value, () => RaisePropertyChanged(() => TributacaoPisCofinsDescricao)); }
        }

        [Required(ErrorMessage = "O campo 'PIS e COFINS' é obrigatório.")]
        public string TributacaoPisCofinsDescricao
        {
            get
            {
                // Same rule as for IPI: null when there is no PIS/COFINS taxation or its
                // description is blank.
                return !HelperObject.IsNull(TributacaoPisCofins) && !string.IsNullOrWhiteSpace(TributacaoPisCofins.Descricao)
                    ? TributacaoPisCofins.Descricao
                    : null;
            }
        }

        public IFormulario CriarFormulario()
        {
            return new TributacaoFederalFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            // Assigning through the setters also raises the description changes for both
            // taxations.
            Descricao = Dto.Descricao;
            TributacaoIpi = Dto.TributacaoIpi;
            TributacaoPisCofins = Dto.TributacaoPisCofins;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left unchanged.
            var dtoConvertido = dto as TributacaoFederalDto;
            if (dtoConvertido == null)
                return;
            dtoConvertido.Ativo = Ativo;
            dtoConvertido.Descricao = Descricao;
            dtoConvertido.TributacaoIpi = TributacaoIpi;
            dtoConvertido.TributacaoPisCofins = TributacaoPisCofins;
            base.AtualizarDto(ref dtoConvertido);
        }

        public string ToTituloLista()
        {
            return "Tributações federais";
        }
        
        public string ToTituloFicha()
        {
            return "Tributação federal";
        }        
    }
}
