/*
 * Carries an account's description, accounting code, agency and balance, with a flag that defaults
 * to showing the balance. Each reference-typed setter passes the incoming value to
 * CleanCheckNull.ThrowIfPropertyIsNull before storing it. The backing fields start as empty
 * strings or an AgenciaDtoNull, so getters have a non-null value even before any assignment.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    /// <summary>
    /// Lets a DataContract serializer accept a ContaDtoNull wherever a ContaDto is declared.
    /// </summary>
    [KnownType(typeof(ContaDtoNull))]
    public class ContaDto : EntityDto
    {
        private string descricao = string.Empty;
        private string codigoContabil = string.Empty;
        private AgenciaDto agencia = new AgenciaDtoNull();

        public virtual string Descricao
        {
            get { return descricao; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                descricao = value;
            }
        }
        public virtual string CodigoContabil
        {
            get { return codigoContabil; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                codigoContabil = value;
            }
        }
        public virtual AgenciaDto Agencia
        {
            get { return agencia; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                agencia = value;
            }
        }
        public virtual decimal Saldo { get; set; }
        public virtual bool SaldoVisivel { get; set; } = true;
        public override string ToText
        {
            get
            {
                return Descricao;
            }
        }
    }
}
