/*
 * Records who performed an effectuation and when. The user name starts empty and rejects null. The
 * null-object subclass overrides only the getters, so its reads stay empty and minimum-dated even
 * after assignment.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    [KnownType(typeof(ValePresenteEfetivacaoDtoNull))]
    public class ValePresenteEfetivacaoDto
    {
        private string nomUsuario = string.Empty;
        public virtual string NomUsuario
        {
            get
            {
                return nomUsuario;
            }
            set
            {
                nomUsuario = value ?? throw new ArgumentNullException(nameof(NomUsuario));
            }
        }
        /// <summary>
        /// DateTime.MinValue serves as the unset marker, matching what the null subclass returns.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
    }

    public class ValePresenteEfetivacaoDtoNull : ValePresenteEfetivacaoDto
    {
        public override string NomUsuario => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
    }
}
