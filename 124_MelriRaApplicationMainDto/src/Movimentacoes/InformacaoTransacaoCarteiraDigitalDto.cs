/*
 * Carries one digital-wallet transaction's authorization, network, NSU, amount, person, fee,
 * printed lines and identifiers. Strings start empty, and Pessoa and Taxa start as their Null
 * subclasses, so no property starts as null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(InformacaoTransacaoCarteiraDigitalDtoNull))]
    public class InformacaoTransacaoCarteiraDigitalDto
    {
        #region Propriedades
        public virtual string CodigoAutorizacaoTransacao { get; set; } = string.Empty;
        public virtual string Rede { get; set; } = string.Empty;
        public virtual string Nsu { get; set; } = string.Empty;
        /// <summary>
        /// Holds only when Nsu contains a hyphen and is longer than 30 characters. A 36-character
        /// hyphenated id passes; a 12-digit number fails.
        /// </summary>
        public virtual bool IsNsuValidoCancelamentoShipay => Nsu.IsNotNull() && Nsu.Contains('-') && Nsu.Length > 30;
        public virtual decimal Valor { get; set; }
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        public virtual IEnumerable<string> Impresso { get; set; } = Enumerable.Empty<string>();

        public virtual TaxaDto Taxa { get; set; } = new TaxaDtoNull();
        public virtual string Tipo { get; set; } = string.Empty;
        public virtual string EndToEndId { get; set; } = string.Empty;
        public virtual string PspPagador { get; set; } = string.Empty;
        #endregion
    }
}
