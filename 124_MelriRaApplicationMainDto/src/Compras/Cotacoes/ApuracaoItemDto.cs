/*
 * Holds the outcome for one quotation item as settable data: the winning participant reference,
 * comparable cost, unit price, a manual-decision flag with its justification and reason text, and
 * a list of cost parcels.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ApuracaoItemDto
    {
        public virtual string ItemCotacaoReferencia { get; set; } = string.Empty;

        public virtual string ParticipanteVencedorReferencia { get; set; } = string.Empty;

        public virtual decimal CustoComparavel { get; set; }

        public virtual decimal PrecoUnitario { get; set; }

        public virtual bool DecisaoManual { get; set; }

        public virtual string JustificativaDecisao { get; set; } = string.Empty;

        public virtual string MotivoEscolha { get; set; } = string.Empty;

        public virtual bool PossuiVencedor { get; set; }

        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check unless a
        /// caller assigns null.
        /// </summary>
        public virtual IEnumerable<ParcelaCustoApuracaoDto> Parcelas { get; set; } = new List<ParcelaCustoApuracaoDto>();
    }
}
