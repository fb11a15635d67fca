/*
 * Abstract base for a document entry that holds an access key, gross weight and total price.
 * Subclasses supply the description, the selection parameter and the IsCte flag. The constructor
 * stores a callback that takes a MunicipioDto, exposed through the readonly IndicouDocumentoFiscal
 * field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public abstract class TipoDocumento : ViewModelValidationBase
    {
        public readonly Action<MunicipioDto> IndicouDocumentoFiscal;
        public abstract string Descricao { get; }
        public abstract ISelecaoCommandParameter CommandParameter { get; }
        public abstract bool IsCte { get; }
        protected TipoDocumento(Action<MunicipioDto> indicouDocumentoFiscal)
        {
            IndicouDocumentoFiscal = indicouDocumentoFiscal;
        }
        /// <summary>
        /// Through DataAnnotations, an empty or null access key fails validation with this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso' é obrigatório.")]
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public decimal PesoBruto
        {
            get { return GetProperty(() => PesoBruto); }
            set { SetProperty(() => PesoBruto, value); }
        }

        public decimal PrecoTotal
        {
            get { return GetProperty(() => PrecoTotal); }
            set { SetProperty(() => PrecoTotal, value); }
        }

        public void Limpar()
        {
            // Only the access key is reset. PesoBruto and PrecoTotal keep their values.
            ChaveAcesso = string.Empty;
        }
    }
}
