/*
 * Null-object menu item whose overrides return constants matching the base defaults. The base
 * setters still accept writes, but these getters never read the stored values back.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class ItemCardapioDtoNull : ItemCardapioDto
    {
        /// <summary>
        /// Assigning Id through the inherited setter has no visible effect, since this getter
        /// always returns an empty string.
        /// </summary>
        public override string Id { get => String.Empty; }
        public override int Ordem { get => 0; }
        public override string ProdutoEmpresaReferencia { get => String.Empty; }
        public override string DescricaoTela { get => String.Empty; }
        /// <summary>
        /// Mirrors the base default of 1 rather than 0, so quantity totals treat a null item as a
        /// single unit.
        /// </summary>
        public override decimal Quantidade { get => 1; }
        public override IEnumerable<string> Observacoes { get => Enumerable.Empty<string>(); }
        public override IEnumerable<ItemAdicionalDto> Adicionais { get => Enumerable.Empty<ItemAdicionalDto>(); }
        /// <summary>
        /// The empty sequence is typed as ComponenteDtoNull and is exposed through covariance as
        /// IEnumerable&lt;ComponenteDto&gt;.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ComponenteDto> Componentes { get => Enumerable.Empty<ProdutosServicos.ComponenteDtoNull>(); }
        public override int MinimoObservacao { get => 0; }
        public override int MaximoObservacao { get => 0; }
        public override int MinimoAdicional { get => 0; }
        public override int MaximoAdicional { get => 0; }
        public override bool Visivel { get => true; }
    }
}
