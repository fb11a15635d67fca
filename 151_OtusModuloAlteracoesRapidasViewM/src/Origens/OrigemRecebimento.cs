/*
 * Builds the source view model with code 2, whose filter list holds a single CampoSituacao and
 * whose change list holds CampoJuro and CampoMulta. Each list is positioned on its first entry
 * after construction; filters are shown and the item count is hidden.
 */
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Recebimentos;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Origens
{
    public class OrigemRecebimento : OrigemViewModel
    {
        public OrigemRecebimento() : base(2, "Recebimentos")
        {
            CamposFiltro = new Lista<CampoViewModel>();
            CamposFiltro.Adicionar(new CampoSituacao());
            // With only one filter field, positioning on the first makes CampoSituacao the current
            // filter.
            CamposFiltro.PosicionarNoPrimeiro();

            CamposAlterar = new Lista<CampoViewModel>();
            CamposAlterar.Adicionar(new CampoJuro());
            CamposAlterar.Adicionar(new CampoMulta());
            // Sorts the two change fields by Descricao, so their display order does not follow the
            // Adicionar calls.
            CamposAlterar.Ordenar(x => x.Descricao);
            CamposAlterar.PosicionarNoPrimeiro();
        }

        public override Visibility CamposFiltroVisivel => Visibility.Visible;

        public override Visibility CampoNumeroItensVisivel => Visibility.Collapsed;

        public override OpcaoOrigemDadosAlteracaoRapida ObterOrigem()
        {
            return OpcaoOrigemDadosAlteracaoRapida.Recebimento;
        }
    }
}
