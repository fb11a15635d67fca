/*
 * Carries one product or service as read from the source. Subgroup, brand, unit, Iat, Ippt and
 * state tax are kept as text, which ProdutoEServicoCompleto later resolves to ids or enums.
 * Properties marked Medicamento are used only when RegistroMinisterioDaSaude is filled.
 */
using TalriBex.ServiceDbf.Attributes;
using System;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class ProdutoEServico
    {
        public string CodigoInterno { get; set; }
        public DateTime DataInclusao { get; set; }
        public string CodigoContabil { get; set; }
        public string CodigoDeBarra { get; set; }
        public string Descricao { get; set; }
        public string Caracteristica { get; set; }
        public decimal Quantidade { get; set; }
        public decimal QuantidadeMinima { get; set; }
        public decimal QuantidadeMaxima { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        /// <summary>
        /// SubGrupo, Marca and UnidadeDeMedida are matched case-insensitively to
        /// SubGrupoCompleto.Descricao, Marca.Descricao and UnidadeDeMedida.Sigla respectively; no
        /// match gives id 0.
        /// </summary>
        public string SubGrupo { get; set; }
        public string Marca { get; set; }
        /// <summary>
        /// Only the first letter matters: A for Iat and P for Ippt, while null or anything else
        /// selects the other indicator.
        /// </summary>
        public string Iat { get; set; }
        public string Ippt { get; set; }
        public string Localizacao { get; set; }
        public string UnidadeDeMedida { get; set; }
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        public bool Pesavel { get; set; }
        public string Fci { get; set; }
        public string Ncm { get; set; }
        public string Cest { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// A single code that is looked up inside comma-separated tax keys; when it is empty, no
        /// tax id is set.
        /// </summary>
        public string TributacaoEstadual { get; set; }
        [Medicamento]
        public string TipoMedicamento { get; set; }
        [Medicamento]
        public string ClasseTerapeutica { get; set; }
        [Medicamento]
        public string UnidadeDoMedicamento { get; set; }
        [Medicamento]
        public string UsoProlongado { get; set; }
        [Medicamento]
        public string RegistroMinisterioDaSaude { get; set; }
        [Medicamento]
        public string CodigoAbcFarma { get; set; }
        [Medicamento]
        public string Formula { get; set; }
        [Medicamento]
        public string Laboratorio { get; set; }
        [Medicamento]
        public string PrincipioAtivo { get; set; }
        [Medicamento]
        public string CodigoDcbAnvisa { get; set; }
        [Medicamento]
        public bool UsaLote { get; set; }
        /// <summary>
        /// Both default to true, so sources that never set them yield items that are active and
        /// sellable.
        /// </summary>
        public bool Ativo { get; set; } = true;
        public bool Vendavel { get; set; } = true;

        /// <summary>
        /// With no registration the text ends in " - " after the description.
        /// </summary>
        public override string ToString()
        {
            return $"{Descricao} - {RegistroMinisterioDaSaude}";
        }
    }
}
