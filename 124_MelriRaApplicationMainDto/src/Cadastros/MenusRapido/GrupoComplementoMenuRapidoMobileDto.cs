/*
 * Complement group on the mobile quick menu. It ties a nested group definition to a price table
 * and lists bonus and paid add-ons. It also keeps the registered and selected predefinitions and
 * the quantity limits. Collections start empty and Grupo starts as a new instance, so a freshly
 * built DTO has no null members.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class GrupoComplementoMenuRapidoMobileDto
    {
        public virtual string Referencia { get; set; } = string.Empty;

        public virtual int Ordem { get; set; }

        /// <summary>
        /// Starts as a new empty group, so reading Grupo.Descricao on a fresh DTO yields an empty
        /// string instead of throwing.
        /// </summary>
        public virtual GrupoMenuRapidoMobileDto Grupo { get; set; } = new GrupoMenuRapidoMobileDto();

        public virtual string TabelaPrecoReferencia { get; set; } = string.Empty;

        public virtual string GrupoReferencia { get; set; } = string.Empty;

        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Bonificacoes { get; set; } = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();

        public virtual IEnumerable<ItemAdicionalMenuRapidoDto> Adicionais { get; set; } = Enumerable.Empty<ItemAdicionalMenuRapidoDto>();

        public virtual IEnumerable<string> PredefinicoesCadastradas { get; set; } = Enumerable.Empty<string>();

        public virtual IEnumerable<string> PredefinicoesSelecionadas { get; set; } = Enumerable.Empty<string>();

        public virtual int QuantidadeMaxima { get; set; }

        public virtual int QuantidadeMinima { get; set; }

        public virtual decimal ValorBeneficio { get; set; }

        public virtual bool UtilizarItemMaiorValor { get; set; }

        public virtual bool Visivel { get; set; } = true;

        /// <summary>
        /// Computed on every read by enumerating Adicionais; if Adicionais is set to null, Any
        /// throws ArgumentNullException.
        /// </summary>
        public bool PossuiAdicionais { get => this.Adicionais.Any(); }
    }
}
