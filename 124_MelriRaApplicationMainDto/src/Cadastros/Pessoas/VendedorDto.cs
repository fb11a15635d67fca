/*
 * Extends ColaboradorDto for a salesperson, adding an internal code and a flag for
 * subsidized-commission-only. VendedorDtoNull overrides getters for both inherited and own
 * properties, so it reports empty, zero or fixed values whatever was assigned.
 */
#region

using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Enum;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (VendedorDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class VendedorDto : ColaboradorDto
    {
        /// <summary>
        /// Compares the exact runtime type, so it is true only for a plain VendedorDto and false
        /// for VendedorDtoNull or any other subclass.
        /// </summary>
        public bool IsVendedor => GetType() == typeof (VendedorDto);

        public virtual long CodigoInterno { get; set; }
        public virtual bool SomenteComissaoSubsidiada { get; set; } = false;
    }

    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class VendedorDtoNull : VendedorDto
    {
        public override string Pin => string.Empty;
        public override BaseCalculoComissao BaseCalculoComissao => BaseCalculoComissao.PrecoLiquido;
        public override ComissaoDto Comissao => new ComissaoDtoNull();
        public override decimal PercentualComissao => 0M;
        public override string RegiaoAtuacao => string.Empty;
        public override long CodigoInterno => 0;
        public override bool SomenteComissaoSubsidiada => false;
        /// <summary>
        /// Each read returns a new MetaDtoNull instance.
        /// </summary>
        public override Application.Main.Dto.Cadastros.Metas.MetaDto Meta => new Metas.MetaDtoNull();
    }
}
