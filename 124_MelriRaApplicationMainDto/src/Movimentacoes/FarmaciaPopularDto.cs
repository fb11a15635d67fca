/*
 * Describes one Farmacia Popular request: the user, request code, company, prescriber, patient,
 * prescription date, status, items, authorization and a user map. Strings default to empty and
 * nested objects default to null-object instances. ToText and ToString both resolve to the
 * authorization number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (FarmaciaPopularDtoNull))]
    public class FarmaciaPopularDto : EntityDto
    {
        public virtual string UsuarioReferencia { get; set; } = string.Empty;

        public virtual string SolicitacaoCodigo { get; set; } = string.Empty;

        public virtual string EmpresaCnpj { get; set; } = string.Empty;

        public virtual string PrescritorCrm { get; set; } = string.Empty;

        public virtual string PrescritorUf { get; set; } = string.Empty;

        public virtual string PacienteCpf { get; set; } = string.Empty;

        /// <summary>
        /// DateTime.Today is read when each instance is constructed, so the default is the local
        /// date at creation, with the time set to midnight.
        /// </summary>
        public virtual DateTime DataPrescricao { get; set; } = DateTime.Today;

        /// <summary>
        /// Situacao and CodigoSituacao are not virtual, so FarmaciaPopularDtoNull cannot override
        /// them to return fixed values.
        /// </summary>
        public string Situacao { get; set; } = string.Empty;

        public string CodigoSituacao { get; set; } = string.Empty;

        public virtual IEnumerable<ItemFarmaciaPopularDto> Itens { get; set; } =
            Enumerable.Empty<ItemFarmaciaPopularDto>();

        public virtual AutorizacaoFarmaciaPopularDto Autorizacao { get; set; } =
            new AutorizacaoFarmaciaPopularDtoNull();

        /// <summary>
        /// Each instance gets its own new dictionary, so adding users to one request never affects
        /// another.
        /// </summary>
        public IDictionary<string, string> Usuarios { get; set; } = new Dictionary<string, string>();


        public override string ToText
        {
            get
            {
                // With the default AutorizacaoFarmaciaPopularDtoNull, this returns whatever
                // NumeroAutorizacao that null object yields.
                return Autorizacao.NumeroAutorizacao;
            }
        }

        public override string ToString()
        {
            return ToText;
        }
    }
}
