/*
 * Registers the payment reports for the payment item. Seven reports are added on every call, and
 * PagamentosPorSegmentacao is added only when PodeExecutarFuncao accepts the Gerencial,
 * Administrador and AdministradorIndustria types. MovimentacaoSaidaItemModulo uses the same type
 * check for its segmentation reports. The method then names PessoaModulo and ContaModulo as
 * dependencies.
 */
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Pagamento;
using Otus.Modulo.Relatorios.Reports.PagamentoRecebimento;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Style;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PagamentoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new PagamentosEmAberto());
            Relatorios.Adicionar(new PagamentosQuitados());
            Relatorios.Adicionar(new PagamentosPorPessoa());
            Relatorios.Adicionar(new PagamentosQuitadosPorDataCompetencia());
            Relatorios.Adicionar(new PagamentosRecebimentos(false));
            Relatorios.Adicionar(new PagamentosRecebimentosSintetico(false));
            Relatorios.Adicionar(new PagamentosPorDiaVencimento());
            // A user who fails this check gets seven reports instead of eight. The dependency call
            // below runs either way.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), 
                                                typeof(Administrador), 
                                                typeof(AdministradorIndustria)))
            {
                Relatorios.Adicionar(new PagamentosPorSegmentacao());
            }

            SetarModuleDependency("PessoaModulo"
                                  , "ContaModulo"
                                  );
        }

        public override MelriRa.Infrastructure.Crosscutting.Interfaces.IIcone Icone => new IconePagamento();

        /// <summary>
        /// Same CodigoCorFinanceiros colour as MovimentoContaItemModulo, loaded again through
        /// ConfiguracaoCores.Carregar() on each read.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.ICor Cor => new CorFinanceiro(ConfiguracaoCores.Carregar().CodigoCorFinanceiros);

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new Pagamento();
    }
}
