using MelriRa.Application.Main.Dto.Movimentacoes;
using System;

namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    public class HistoricoOrcamentoIndustriaDto
    {
        public virtual SituacaoMovimentacaoDto Situacao { get; set; } = new SituacaoMovimentacaoDto();
        public virtual string NomeUsuario { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public string OrcamentoIndustriaReferencia { get; set; } =string.Empty;
    }
    /// <summary>
    /// The four overrides replace only the getters, so the inherited setters still store values
    /// that these getters never read. OrcamentoIndustriaReferencia is not virtual, so it behaves
    /// here exactly as in the base class.
    /// </summary>
    public class HistoricoOrcamentoIndustriaDtoNull : HistoricoOrcamentoIndustriaDto { 
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();
        public override string NomeUsuario => string.Empty;
        public override string Observacao => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;

    }
}
