/*
 * Holds the description of a non-fiscal totalizer. Criar returns an empty one, and ComDescricao
 * returns a new instance with the given description, so the original object is left unchanged.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Totalizadores;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class TotalizadorNaoFiscal
    {
        private TotalizadorNaoFiscal() { }
        private TotalizadorNaoFiscal(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; protected set; }

        public static TotalizadorNaoFiscal Criar()
        {
            return new TotalizadorNaoFiscal();
        }

        public TotalizadorNaoFiscal ComDescricao(string descricao)
        {
            return new TotalizadorNaoFiscal(descricao);
        }
    }
}
