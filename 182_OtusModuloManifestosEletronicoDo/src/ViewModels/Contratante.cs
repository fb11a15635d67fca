/*
 * Insurance-responsibility option with code 2, the contracting party. It adds a required
 * responsible-party document to the insurance DTO built by the base type.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class Contratante : TipoSeguro
    {
        #region Propriedades

        public override int Codigo => 2;

        public override string Descricao => "Responsável pela contratação do serviço de transporte (contratante)";

        public override string DescricaoLista => "Contratante";

        [Required(ErrorMessage = "O campo 'Documento do responsável pelo seguro' é obrigatório.")]
        public string DocumentoResponsavelSeguro
        {
            get { return GetProperty(() => DocumentoResponsavelSeguro); }
            set { SetProperty(() => DocumentoResponsavelSeguro, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Starts from the base DTO and sets only the responsible-party document, so the other
        /// fields stay as the base type filled them.
        /// </summary>
        public override SeguroDto ObterDto()
        {
            SeguroDto dto = base.ObterDto();

            dto.DocumentoResponsavelSeguro = DocumentoResponsavelSeguro;

            return dto;
        }

        #endregion
    }
}
