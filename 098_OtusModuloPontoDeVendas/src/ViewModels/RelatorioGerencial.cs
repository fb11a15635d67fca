/*
 * Holds the description of a management report. Criar returns an empty one, and ComDescricao
 * returns a new instance with the given description, so the original object is left unchanged.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.RelatoriosGerenciais;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class RelatorioGerencial
    {
        private RelatorioGerencial() { }
        private RelatorioGerencial(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; protected set; }

        public static RelatorioGerencial Criar()
        {
            return new RelatorioGerencial();
        }

        public RelatorioGerencial ComDescricao(string descricao)
        {
            return new RelatorioGerencial(descricao);
        }        
    }
}
