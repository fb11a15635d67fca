/*
 * Stands in for a missing payment as a null object: every overridden member returns a fixed
 * neutral value (zero, false, an empty string or an empty sequence). Callers can then read payment
 * data without testing for null. Each override is a getter-only expression, so the value is the
 * same on every read.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class PagamentoMdfeDtoNull : PagamentoMdfeDto
    {
        public override int QuantidadeViagens => 0;
        public override int NumeroReferenciaViagem => 0;
        public override bool Estrangeiro => false;
        public override bool AVista => false;
        public override string Responsavel => string.Empty;
        public override string Documento => string.Empty;
        public override decimal ValorContrato => decimal.Zero;
        /// <summary>
        /// Parcelas and Componentes return empty sequences, so a foreach over them runs zero times
        /// and Count() gives 0.
        /// </summary>
        public override IEnumerable<ParcelaPagamentoMdfeDto> Parcelas => Enumerable.Empty<ParcelaPagamentoMdfeDto>();
        public override IEnumerable<ComponentePagamentoMdfeDto> Componentes => Enumerable.Empty<ComponentePagamentoMdfeDto>();
        public override int CodigoBanco => 0;
        public override string Agencia => string.Empty;
        public override string CnpjIPEF => string.Empty;
        public override bool IsEvento => false;
        public override string IdentificadorMeioPagamento => string.Empty;
        public override string ChavePix => string.Empty;
        public override string IdentificadorPix => string.Empty;
    }
}
