/*
 * Holds one line item of a fiscal document (issuer, access key, item, NCM, quantity, total
 * ICMS-ST) plus inventory data, and derives a per-unit ICMS-ST and an amount to refund from them.
 * A Null subclass returns fixed empty values, and KnownType lets DataContract serialization accept
 * it wherever the base type is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(DevolucaoIcmsStSimplesNacionalItemDtoNull))]
    public class DevolucaoIcmsStSimplesNacionalItemDto
    {
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string RazaoSocial { get; set; } = string.Empty;
        public virtual string ChaveAcesso { get; set; } = string.Empty;
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public virtual long Numero { get; set; }
        public virtual int NumeroItem { get; set; }
        public virtual string DescricaoItem { get; set; } = string.Empty;
        public virtual string Ncm { get; set; } = string.Empty;
        public virtual decimal Quantidade { get; set; }
        public virtual decimal IcmsStTotal { get; set; }
        public virtual decimal IcmsStUnitario
        {
            // Divides the total by the quantity and passes the result to
            // HelperDecimal.ArredondarParaDuasCasasDecimais; a zero or negative quantity is
            // replaced by 1 to avoid dividing by zero, so Quantidade 0 yields the full total (10 /
            // 1 = 10), while 10 over 4 gives 2.5 before the helper.
            get => HelperDecimal.ArredondarParaDuasCasasDecimais(IcmsStTotal / (Quantidade <= decimal.Zero ? decimal.One : Quantidade));
        }

        public virtual decimal QuantidadeInventario { get; set; } = decimal.Zero;
        public virtual string DescricaoItemInventario { get; set; } = string.Empty;
        /// <summary>
        /// Computed on every read from QuantidadeInventario times IcmsStUnitario, then passed
        /// through the same helper; for example 3 inventory units at 2.5 give 7.5, and nothing is
        /// stored.
        /// </summary>
        public virtual decimal ValorRestituir { get => HelperDecimal.ArredondarParaDuasCasasDecimais(QuantidadeInventario * IcmsStUnitario); }
        public virtual decimal Custo { get; set; }
        public virtual string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
    }

    /// <summary>
    /// Overrides only the getters, so a setter call still reaches the base setter but every read
    /// returns the fixed value below.
    /// </summary>
    public class DevolucaoIcmsStSimplesNacionalItemDtoNull : DevolucaoIcmsStSimplesNacionalItemDto
    {
        public override string Cnpj { get => string.Empty; }
        public override string RazaoSocial { get => string.Empty; }
        public override string ChaveAcesso { get => string.Empty; }
        public override DateTime DataEmissao { get => DateTime.MinValue; }
        public override long Numero { get => 0; }
        public override int NumeroItem { get => 0; }
        public override string DescricaoItem { get => string.Empty; }
        public override string Ncm { get => string.Empty; }
        public override decimal Quantidade { get => decimal.Zero; }
        public override decimal IcmsStTotal { get => decimal.Zero; }
        /// <summary>
        /// Same zero-guarded division but without the helper; with both operands fixed at zero it
        /// always yields 0 / 1 = 0.
        /// </summary>
        public override decimal IcmsStUnitario { get => IcmsStTotal / (Quantidade <= decimal.Zero ? decimal.One : Quantidade); }
        public override decimal QuantidadeInventario { get => decimal.Zero; }
        public override string DescricaoItemInventario { get => string.Empty; }
        public override decimal ValorRestituir { get => decimal.Zero; }
        public override decimal Custo { get => decimal.Zero; }
        public override string ProdutoServicoEmpresaReferencia { get => string.Empty; }
    }
}
