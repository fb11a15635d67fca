/*
 * Edits the trip count and the trip reference number of a PagamentoMdfeDto. ProjectedAsViewModel
 * loads QuantidadeViagens and NumeroReferenciaViagem from the Dto, and AtualizarDto writes them
 * back before calling the base.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class ViagensAcobertadasViewModel : ViewModelDtoBase<PagamentoMdfeDto>
    {
        #region Implementacao abstrata

        public override void ProjectedAsViewModel()
        {
            QuantidadeViagens = Dto.QuantidadeViagens;
            NumeroReferenciaViagem = Dto.NumeroReferenciaViagem;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // T must be PagamentoMdfeDto, or this cast throws InvalidCastException.
            var dtoPagamento = (PagamentoMdfeDto)(object)dto;

            dtoPagamento.QuantidadeViagens = QuantidadeViagens;
            dtoPagamento.NumeroReferenciaViagem = NumeroReferenciaViagem;

            base.AtualizarDto(ref dtoPagamento);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Quantidade de viagens
        /// </summary>
        public int QuantidadeViagens
        {
            get => GetProperty(() => QuantidadeViagens);
            set => SetProperty(() => QuantidadeViagens, value);
        }

        /// <summary>
        /// Número de referência da viagem.
        /// </summary>
        public int NumeroReferenciaViagem
        {
            get => GetProperty(() => NumeroReferenciaViagem);
            set => SetProperty(() => NumeroReferenciaViagem, value);
        }

        #endregion

        /// <summary>
        /// Valid is always true here, whatever the values, including zero or negative counts.
        /// </summary>
        public override bool Valid => true;

        public ViagensAcobertadasViewModel(PagamentoMdfeDto dto) : base(dto)
        {
        }
    }
}
