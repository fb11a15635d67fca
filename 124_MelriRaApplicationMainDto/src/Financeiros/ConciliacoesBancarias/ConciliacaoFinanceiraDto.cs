/*
 * Records whether an installment reference has been reconciled, with a null-object subclass that
 * answers fixed empty values for every overridden member.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.ConciliacoesBancarias
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept the Null subclass where this base type is
    /// declared.
    /// </summary>
    [KnownType(typeof(ConciliacaoFinanceiraDtoNull))]
    public class ConciliacaoFinanceiraDto : EntityDto
    {
        public virtual string ParcelaReferencia { get; set; } = string.Empty;
        public virtual bool Conciliado { get; set; }       
    }

    /// <summary>
    /// Its overrides replace only the getters, so a value assigned through the inherited setters is
    /// stored but never read back.
    /// </summary>
    public class ConciliacaoFinanceiraDtoNull : ConciliacaoFinanceiraDto
    {
        public override string ParcelaReferencia => string.Empty;

        public override bool Conciliado => false;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
