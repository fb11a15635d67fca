/*
 * Null object for InutilizacaoDto. Every scalar property, including the inherited Id, Versao,
 * DataInclusao and Ativo, reads as an empty string, zero, TimeSpan.Zero, DateTime.MinValue or
 * false. Only the getters are overridden, so an assignment still runs the base setter, yet reads
 * keep the fixed value.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes
{
    public class InutilizacaoDtoNull : InutilizacaoDto
    {
        public override string Cnpj => string.Empty;
        public override string Situacao => string.Empty;
        public override int Ano => 0;
        public override int Modelo => 0;
        public override string Serie => string.Empty;
        public override long NumeroInicial => 0;
        public override long NumeroFinal => 0;
        public override string Justificativa => string.Empty;
        public override int CodigoStatus => 0;
        public override string Motivo => string.Empty;
        public override string Protocolo => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        /// <summary>
        /// These four override members inherited from EntityDto, which must therefore be virtual
        /// there.
        /// </summary>
        public override string Id => string.Empty;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override bool Ativo => false;

        public override bool Efetivado => false;
        /// <summary>
        /// Historicos is the one property overridden with both accessors over its own field. Unlike
        /// the others, it keeps what is assigned, and it starts as an empty list.
        /// </summary>
        private IEnumerable<HistoricoInutilizacaoDto> historicos = new List<HistoricoInutilizacaoDtoNull>();
        public override IEnumerable<HistoricoInutilizacaoDto> Historicos { get => historicos; set => historicos = value; }
    }
}
