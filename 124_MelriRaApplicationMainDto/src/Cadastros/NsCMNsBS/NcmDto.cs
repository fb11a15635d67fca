/*
 * Carries AliquotaMunicipal for NBSDto, and AliquotaEstadual and ExcecaoFiscal for NCMDto. Each
 * type has a Null subclass whose getters return zero, and KnownType lets DataContractSerializer
 * accept that subclass wherever the base type is declared.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS
{
    [global::System.Runtime.Serialization.KnownType(typeof(NBSDtoNull))]
    public class NBSDto
    {
        #region Properties
        public virtual decimal AliquotaMunicipal { get; set; }
        #endregion
        #region Constructors
        public NBSDto() { }
        #endregion
    }

    public class NBSDtoNull : NBSDto
    {
        #region Properties
        public override decimal AliquotaMunicipal => decimal.Zero;
        #endregion
    }

    [global::System.Runtime.Serialization.KnownType(typeof(NCMDtoNull))]
    public class NCMDto
    {
        #region Properties
        public virtual int ExcecaoFiscal { get; set; }
        public virtual decimal AliquotaEstadual { get; set; }
        #endregion
        #region Constructors
        public NCMDto() { }

        #endregion
    }

    public class NCMDtoNull : NCMDto
    {
        #region Properties
        /// <summary>
        /// Only the getters are overridden, so the inherited setters still store values, but reads
        /// on this subclass keep returning zero.
        /// </summary>
        public override decimal AliquotaEstadual => decimal.Zero;
        public override int ExcecaoFiscal => 0;

        #endregion
    }
}
