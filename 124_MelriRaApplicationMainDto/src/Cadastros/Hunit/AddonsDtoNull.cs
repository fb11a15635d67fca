/*
 * Empty add-on collection: each read returns a new empty list, ignoring anything assigned.
 */
using NullGuard;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class AddonsDtoNull : AddonsDto
    {
        public override IEnumerable<AddonDto> Addon => new List<AddonDtoNull>();
    }
}
