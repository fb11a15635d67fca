/*
 * Registers nine reports for the account movement item with no conditions, then names ContaModulo,
 * PlanoContaModulo and CentroCustoModulo as dependencies. Icone, Cor and Modulo each create a new
 * object on every read, and Cor loads the colour configuration each time.
 */
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ContaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Style;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class MovimentoContaItemModulo : ItemModulo
    {
        /// <summary>
        /// Nothing here reads DadosSistema, so the same nine reports are added for every user and
        /// company.
        /// </summary>
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new FluxoConta());
            Relatorios.Adicionar(new LivroCaixaResumoMensal());
            Relatorios.Adicionar(new LivroCaixa());
            Relatorios.Adicionar(new LivroCaixaComDadosEspeciePagamento());
            Relatorios.Adicionar(new LivroCaixa40Colunas());
            Relatorios.Adicionar(new ContaMovimentacao());
            Relatorios.Adicionar(new ResumoDiario());
            Relatorios.Adicionar(new ResumoFinanceiro());
            Relatorios.Adicionar(new ResumoFinanceiro40Colunas());

            SetarModuleDependency("ContaModulo"
                                  , "PlanoContaModulo"
                                  , "CentroCustoModulo"
                                  );
        }
        
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.IIcone Icone => new IconeMovimentoConta();

        /// <summary>
        /// Shares the CodigoCorFinanceiros colour with PagamentoItemModulo.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.ICor Cor => new CorFinanceiro(ConfiguracaoCores.Carregar().CodigoCorFinanceiros);

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new MovimentoConta();
    }
}
