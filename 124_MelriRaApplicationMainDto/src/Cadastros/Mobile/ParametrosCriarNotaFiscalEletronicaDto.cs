/*
 * Groups the input for an invoice-creation request: an order number, a referenced key string,
 * three integer indicator codes, a list of installments and a vehicle. Because the class has
 * [DataContract], only the members marked [DataMember] take part in serialization.
 */
using MelriRa.Application.Main.Dto.Mobiles;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    [DataContract]
    public class ParametrosCriarNotaFiscalEletronicaDto
    {
        [DataMember]
        public int NumeroPedido { get; set; }
        [DataMember]
        public string NfeReferenciada { get; set; } = String.Empty;
        [DataMember]
        public int CodigoIndicadorPresenca { get; set; }
        [DataMember]
        public int CodigoIndicadorOperacao { get; set; }
        [DataMember]
        public int CodigoIndicadorDanfe { get; set; }
        [DataMember]
        public IEnumerable<ParcelaMobileDto> Parcelas { get; set; } = Enumerable.Empty<ParcelaMobileDto>();
        /// <summary>
        /// Veiculo is the only member with no default, so it stays null unless something sets it.
        /// </summary>
        [DataMember]
        public PessoaVeiculoMobileDto Veiculo { get; set; }
    }
}
