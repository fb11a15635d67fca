/*
 * Edits a single document's number inside a ficha, with CPF/CNPJ validation and duplicate
 * detection. Setting Numero runs ValidarDocumentoRepetido. For CPF or CNPJ, a number found among
 * the registered ones asks the user whether to keep it. A yes calls the duplicate-permission
 * callback, and any authorization it returns is appended to the list that ObterAutorizacoes hands
 * back to the parent. The Setar methods must run before Numero changes so the registered numbers
 * and callback are available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoBaseViewModel : ViewModelDtoBase<Documento>
    {
        /// <summary>
        /// Static, so CpfCnpj and VerificarNumero read the document given to the most recently
        /// constructed instance.
        /// </summary>
        static Documento _dto;
        IEnumerable<string> _documentosCadastrados;
        List<AutorizacaoDto> _autorizacoes;
        private Func<AutorizacaoDto> _permitirDocumentoDuplicado;

        public DocumentoBaseViewModel(Documento dto) : base(dto)
        {
            _dto = dto;
        }

        [CustomValidation(typeof(DocumentoBaseViewModel), nameof(VerificarNumero), ErrorMessage = "O campo 'Número' é inválido.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            // ValidarDocumentoRepetido runs as the change callback after a new value is stored.
            set { SetProperty(() => Numero, value, ValidarDocumentoRepetido); }
        }

        public static ValidationResult VerificarNumero(object value, ValidationContext context)
        {
            // Only CPF and CNPJ numbers are checked for validity; other types always pass.
            if (!CpfCnpj) { return ValidationResult.Success; }
            if (value == null) { return new ValidationResult(string.Empty); }
            return !ValidadorCPFCNPJ.ValidarCpfCnpj(value.ToString()) ? new ValidationResult(string.Empty) : ValidationResult.Success;
        }

        private void ValidarDocumentoRepetido()
        {
            if (!CpfCnpj) { return; }
            var documento = ValidadorCPFCNPJ.ObterSemCaracteres(Numero);
            // Numbers are compared without formatting characters, and an empty number is never
            // treated as a duplicate.
            if (documento.Length == 0 || !this._documentosCadastrados.Any(x => x.Equals(documento))) { return; }
            if (DialogoFactory.MostrarDialogoSimNao(Messages.DocumentoJaCadastrado, false).Equals(MessageBoxResult.Yes))
            {
                // The duplicate is kept only if the callback returns an authorization; declining
                // or getting null clears the number.
                this.Autorizacao = this._permitirDocumentoDuplicado();
                if (this.Autorizacao.IsNotNull()) { return; }
            }

            // Clearing triggers this callback again, which returns at once because the stripped
            // number is empty.
            Numero = string.Empty;
        }

        public AutorizacaoDto Autorizacao
        {
            get { return GetProperty(() => Autorizacao); }
            set { SetProperty(() => Autorizacao, value, PreencherAutorizacoes); }
        }

        private void PreencherAutorizacoes()
        {
            var autorizacoes = this._autorizacoes.ToListEmptyWhenNull();
            // Null and AutorizacaoDtoNull authorizations are not recorded.
            if (this.Autorizacao.IsNull() || this.Autorizacao.Is<AutorizacaoDtoNull>()) { return; }
            autorizacoes.Add(this.Autorizacao);

            this._autorizacoes = autorizacoes;


        }

        public void SetarPermitirDocumentoDuplicado(Func<AutorizacaoDto> permitirDocumentoDuplicado)
        {
            _permitirDocumentoDuplicado = permitirDocumentoDuplicado;
        }

        public void SetarAutorizacoes(IEnumerable<AutorizacaoDto> autorizacoes)
        {
            _autorizacoes = autorizacoes.ToListEmptyWhenNull();
        }

        public MaskType TipoMascara
        {
            get { return GetProperty(() => TipoMascara); }
            set { SetProperty(() => TipoMascara, value); }
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;
            Mascara = Dto.TipoDocumento.Mascara;
            TipoMascara = Dto.TipoDocumento.TipoMascara;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var documento = dto as Documento;
            if (documento == null) { return; }
            documento.Numero = Numero;
            base.AtualizarDto(ref documento);
        }

        public void SetarDocumentos(IEnumerable<string> documentosCadastrados)
        {
            // The document's own stored number is excluded, so reopening an existing CPF is not
            // reported as its own duplicate. For non-CPF/CNPJ types, nothing counts as registered.
            this._documentosCadastrados = CpfCnpj ? documentosCadastrados.Where(x => !x.Equals(ValidadorCPFCNPJ.ObterSemCaracteres(base.Dto.Numero))) : new List<string>();
        }

        /// <summary>
        /// True when the type of the document held in _dto is CPF or CNPJ.
        /// </summary>
        static bool CpfCnpj => _dto.TipoDocumento.Is<CPF>() || _dto.TipoDocumento.Is<CNPJ>();

        public IEnumerable<AutorizacaoDto> ObterAutorizacoes()
        {
            return this._autorizacoes;
        }
    }
}
