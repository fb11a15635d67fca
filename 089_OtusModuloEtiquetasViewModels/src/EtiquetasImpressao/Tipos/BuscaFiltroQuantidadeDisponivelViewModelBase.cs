/*
 * Base for filters with an available-quantity switch but no price table. Changing
 * UtilizarQuantidadeDisponivel reapplies NumeroEtiquetasPorItem to every temporary entry, and
 * AdicionarItensTemporarios for movements does nothing unless overridden.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using Otus.Modulo.Etiquetas.ViewModels.Tipos;

    public abstract class BuscaFiltroQuantidadeDisponivelViewModelBase : BuscaFiltroViewModelBase
    {
        protected BuscaFiltroQuantidadeDisponivelViewModelBase(string view) : base(view)
        {
        }

        public virtual bool UtilizarQuantidadeDisponivel
        {
            get { return this.GetProperty(() => this.UtilizarQuantidadeDisponivel); }
            set { this.SetProperty(() => this.UtilizarQuantidadeDisponivel, value, this.PreencherNumeroEtiquetasPorItem); }
        }

        public virtual void AdicionarItensTemporarios(IEnumerable<MovimentacaoDto> lista)
        {
        }
    }
}
