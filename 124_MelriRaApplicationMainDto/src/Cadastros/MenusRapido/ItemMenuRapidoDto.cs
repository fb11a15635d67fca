/*
 * Describes one entry of a quick menu: its id, position, product reference, display text, default
 * quantity, preset and add-on limits, visibility, and the complement groups and components
 * attached to it. Every reference property is null-guarded and starts with an empty value, so a
 * new item is readable at once. LimparId resets the id through the guarded setter.
 * ItemMenuRapidoDtoNull pins every property to fixed values that equal the base defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept the null-object subtype wherever an
    /// ItemMenuRapidoDto is declared.
    /// </summary>
    [KnownType(typeof(ItemMenuRapidoDtoNull))]
    public class ItemMenuRapidoDto
    {
        /// <summary>
        /// All reference-typed properties share one rule: null on set throws ArgumentNullException,
        /// and a null field on get throws InvalidOperationException.
        /// </summary>
        public virtual string Id { get { return _id ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Id()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Id()' to null."); _id = value; } }
        public virtual int Ordem { get; set; }
        public virtual string ProdutoEmpresaReferencia { get { return _produtoEmpresaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::ProdutoEmpresaReferencia()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::ProdutoEmpresaReferencia()' to null."); _produtoEmpresaReferencia = value; } }
        public virtual string DescricaoTela { get { return _descricaoTela ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::DescricaoTela()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::DescricaoTela()' to null."); _descricaoTela = value; } }
        /// <summary>
        /// Quantidade defaults to 1, so an item added without a quantity counts as a single unit.
        /// </summary>
        public virtual decimal Quantidade { get; set; } = 1;
        /// <summary>
        /// The setter keeps the given sequence reference as it is. A lazy query assigned here is
        /// therefore evaluated again each time a reader enumerates it.
        /// </summary>
        public virtual IEnumerable<string> Predefinicoes { get { return _predefinicoes ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Predefinicoes()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Predefinicoes()' to null."); _predefinicoes = value; } }
        public virtual IEnumerable<GrupoComplementoMenuRapidoDto> GruposMenuRapido { get { return _grupos ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::GruposMenuRapido()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoComplementoMenuRapidoDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::GruposMenuRapido()' to null."); _grupos = value; } }
        public virtual IEnumerable<ComponenteDto> Componentes { get { return _componentes ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ComponenteDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Componentes()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ComponenteDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoDto::Componentes()' to null."); _componentes = value; } }
        /// <summary>
        /// The four limits default to 0. They are not compared with each other, or with
        /// Predefinicoes and GruposMenuRapido, anywhere in this class.
        /// </summary>
        public virtual int MinimoPredefinicao { get; set; }
        public virtual int MaximoPredefinicao { get; set; }
        public virtual int MinimoAdicional { get; set; }
        public virtual int MaximoAdicional { get; set; }
        public virtual bool Visivel { get; set; } = true;
        public virtual bool ItemBase { get; set; }

        /// <summary>
        /// Assigns string.Empty rather than null, because empty is the only blank value the Id
        /// setter accepts. On ItemMenuRapidoDtoNull the call still writes the base field, but Id
        /// keeps reading as empty because its getter is overridden.
        /// </summary>
        public void LimparId()
        {
            Id = string.Empty;
        }

        private string _id = string.Empty;
        private string _produtoEmpresaReferencia = string.Empty;
        private string _descricaoTela = string.Empty;
        /// <summary>
        /// The collections start as Enumerable.Empty sequences, so a reader can enumerate them
        /// without a null check.
        /// </summary>
        private IEnumerable<string> _predefinicoes = Enumerable.Empty<string>();
        private IEnumerable<GrupoComplementoMenuRapidoDto> _grupos = Enumerable.Empty<GrupoComplementoMenuRapidoDto>();
        private IEnumerable<ComponenteDto> _componentes = Enumerable.Empty<ComponenteDto>();
    }

    /// <summary>
    /// In this null-object variant, every getter is overridden with a constant that matches the
    /// base default, such as Quantidade 1 and Visivel true, so it reads like a fresh item. Setters
    /// are not overridden, so assignments are stored in the base fields but never seen through
    /// these properties.
    /// </summary>
    public class ItemMenuRapidoDtoNull : ItemMenuRapidoDto
    {
        public override string Id => string.Empty;
        public override int Ordem => 0;
        public override string ProdutoEmpresaReferencia => string.Empty;
        public override string DescricaoTela => string.Empty;
        public override decimal Quantidade => 1;
        public override IEnumerable<string> Predefinicoes => Enumerable.Empty<string>();
        public override IEnumerable<GrupoComplementoMenuRapidoDto> GruposMenuRapido => Enumerable.Empty<GrupoComplementoMenuRapidoDto>();
        /// <summary>
        /// An empty sequence of ComponenteDtoNull is returned as IEnumerable of ComponenteDto
        /// through interface covariance. Either way the sequence has no elements.
        /// </summary>
        public override IEnumerable<ComponenteDto> Componentes => Enumerable.Empty<ComponenteDtoNull>();
        public override int MinimoPredefinicao => 0;
        public override int MaximoPredefinicao => 0;
        public override int MinimoAdicional => 0;
        public override int MaximoAdicional => 0;
        public override bool Visivel => true;
        public override bool ItemBase => false;
    }
}
