/*
 * Null-object variant of FarmaciaPopularDto whose overridden getters return fixed empty values:
 * empty strings, DateTime.MinValue, false, zero, an empty item sequence and a null-object
 * authorization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class FarmaciaPopularDtoNull : FarmaciaPopularDto
    {
        public override string UsuarioReferencia => string.Empty;
        public override string SolicitacaoCodigo => string.Empty;
        public override string EmpresaCnpj => string.Empty;
        public override string PrescritorCrm => string.Empty;
        public override string PrescritorUf => string.Empty;
        public override string PacienteCpf => string.Empty;
        public override DateTime DataPrescricao => DateTime.MinValue;
        /// <summary>
        /// Yields no items, so callers can enumerate it without a null check.
        /// </summary>
        public override IEnumerable<ItemFarmaciaPopularDto> Itens => Enumerable.Empty<ItemFarmaciaPopularDto>();
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        /// <summary>
        /// Builds a fresh null authorization on every read, so two reads give different instances.
        /// </summary>
        public override AutorizacaoFarmaciaPopularDto Autorizacao => new AutorizacaoFarmaciaPopularDtoNull();
    }
}
