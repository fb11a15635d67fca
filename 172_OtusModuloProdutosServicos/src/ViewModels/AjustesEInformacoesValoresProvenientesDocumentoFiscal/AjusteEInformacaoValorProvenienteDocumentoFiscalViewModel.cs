/*
 * Editable view model for a fiscal value adjustment record holding Ativo, Codigo and Descricao.
 * ProjectedAsViewModel copies these from the DTO into bindable properties, and AtualizarDto copies
 * them back before the base update runs. CriarFormulario builds the form that shows this record,
 * and the two title methods return the list caption and the record caption.
 */
using System.Linq.Expressions;
using Otus.Modulo.ProdutosServicos.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel : ViewModelAtivoBase<AjusteEInformacaoValorProvenienteDocumentoFiscalDto>, IViewModelPrincipal
    {
        public AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel()
        {
        }

        public AjusteEInformacaoValorProvenienteDocumentoFiscalViewModel(AjusteEInformacaoValorProvenienteDocumentoFiscalDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Required with AllowEmptyStrings set to false rejects both null and empty codes.
        /// Descricao carries no such rule.
        /// </summary>
        [Required(AllowEmptyStrings=false, ErrorMessage = "O campo 'Código' é obrigatório.")]
        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        #region ViewModelDtoBase

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as AjusteEInformacaoValorProvenienteDocumentoFiscalDto;

            // A dto of another type casts to null, so the method returns without writing to it or
            // calling the base.
            if (HelperObject.IsNull(itemDto))
            {
                return;
            }

            itemDto.Ativo = Ativo;
            itemDto.Codigo = Codigo;
            itemDto.Descricao = Descricao;

            // The base runs after the three fields are written. It receives the local itemDto, so
            // any reassignment there does not reach the caller's dto.
            base.AtualizarDto(ref itemDto);
        }

        #endregion
        #region Formulario
        /// <summary>
        /// Builds a new form around the current Dto on every call.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new AjusteEInformacaoValorProvenienteDocumentoFiscalFormulario(Dto);
        }
        #endregion
        public string ToTituloLista()
        {
            return "Ajustes e Informações de Valores";
        }

        public string ToTituloFicha()
        {
            return "Ajuste e Informação de Valor";
        }
    }
}
