/*
 * Describes a special pricing condition for a product and renders it as Portuguese display text.
 * The Null subclass is a fixed placeholder, and KnownType lets a data contract serializer accept
 * it wherever the base type is declared. Both text properties test the four flags one after
 * another without else, so the output depends on which true flag is tested last.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// Only the getters are overridden, so the inherited setters still store values, but every read
    /// returns zero, false or the current clock time.
    /// </summary>
    public class CondicaoEspecialDtoNull : CondicaoEspecialDto
    {
        public override decimal Quantidade { get { return 0; } }
        public override decimal Preco { get { return 0; } }
        public override bool PrecoDiferenciadoUltimoItem { get { return false; } }
        public override bool PrecoDiferenciadoTodosOsItens { get { return false; } }
        public override bool PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade { get { return false; } }
        public override bool PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade { get { return false; } }
        /// <summary>
        /// Returns DateTime.Now on every read, so two reads of one instance can differ; the base
        /// default is captured once, when the object is constructed.
        /// </summary>
        public override DateTime DataVigenciaInicial { get { return DateTime.Now; } }
        public override DateTime DataVigenciaFinal { get { return DateTime.Now; } }
    }

    [KnownType(typeof(CondicaoEspecialDtoNull))]
    public class CondicaoEspecialDto
    {
        public virtual decimal Quantidade { get; set; }
        public virtual decimal Preco { get; set; }
        public virtual bool PrecoDiferenciadoUltimoItem { get; set; }
        public virtual bool PrecoDiferenciadoTodosOsItens { get; set; }
        public virtual bool PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade { get; set; }
        public virtual bool PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade { get; set; }
        public virtual DateTime DataVigenciaInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataVigenciaFinal { get; set; } = DateTime.Now;

        public string PrecoDiferenciadoToText
        {
            get
            {
                var result = string.Empty;

                if (PrecoDiferenciadoUltimoItem)
                { result = string.Format("Na compra de {0} itens, o preço unitário do último será R${1}", Quantidade, Preco.FormatarCampoValor()); }

                if (PrecoDiferenciadoTodosOsItens)
                { result = string.Format("Na compra de {0} itens, o preço unitário de todos será R${1}", Quantidade, Preco.FormatarCampoValor()); }

                if (PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
                { result = string.Format("Na compra de {0} ou mais itens, o preço unitário de todos será R${1}", Quantidade, Preco.FormatarCampoValor()); }

                // In this branch Preco is printed as the discount percentage rather than as a
                // money amount.
                if (PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
                { result = string.Format("Na compra de {0} ou mais itens, o preço unitário de todos terá {1} % de desconto", Quantidade, Preco.FormatarCampoValor()); }


                return result;
            }
        }

        /// <summary>
        /// Uses the same flag order as PrecoDiferenciadoToText. The three price flags put R$ before
        /// the formatted Preco, and the discount flag puts % after it.
        /// </summary>
        public string PrecoToText
        {
            get
            {
                var result = string.Empty;

                if (PrecoDiferenciadoUltimoItem)
                { result = string.Format("R${0}", Preco.FormatarCampoValor()); }

                if (PrecoDiferenciadoTodosOsItens)
                { result = string.Format("R${0}", Preco.FormatarCampoValor()); }

                if (PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade)
                { result = string.Format("R${0}", Preco.FormatarCampoValor()); }

                if (PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade)
                { result = string.Format("{0}%", Preco.FormatarCampoValor()); }


                return result;
            }
        }
    }
}
