/*
 * Situation options for a combo box, selecting the configured default situation when its code
 * matches one of them.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class SituacaoComboBox : Lista<Situacao>
    {
        public SituacaoComboBox()
        {
            Adicionar(new Atrasada());
            Adicionar(new Pendente());
            Adicionar(new Quitada());
            Adicionar(new Estornada());
            Adicionar(new Tudo());

            if (Existe(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Financeiro.OpcaoSituacaoPadrao.Valor)))
            {
                Posicionar(x => x.Codigo == DadosSistema.ConfiguracaoDto.Financeiro.OpcaoSituacaoPadrao.Valor);
                return;
            }

            // With no match in the configuration, the last entry added, Tudo, starts selected.
            PosicionarNoUltimo();
        }
    }
}
