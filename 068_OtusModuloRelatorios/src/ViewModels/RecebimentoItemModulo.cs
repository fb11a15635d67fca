/*
 * Registers the receivables reports for the report module and declares dependencies on the person
 * and account modules. Every report except the two segmentation ones is added with no conditions.
 * Those two need PodeExecutarFuncao to accept one of the three role types. The icon, financial
 * color and module getters return new objects on each read, and the color code comes from
 * ConfiguracaoCores.Carregar() each time.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.PagamentoRecebimento;
using Otus.Modulo.Relatorios.Reports.Recebimento;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RecebimentoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new RecebimentosEmAberto());     
            Relatorios.Adicionar(new RecebimentosEmAbertoSintetico());     
            Relatorios.Adicionar(new RecebimentosQuitados());
            Relatorios.Adicionar(new RecebimentosPorPessoa());            
            Relatorios.Adicionar(new RecebimentosPorPessoa40Colunas());

            Relatorios.Adicionar(new RecebimentosQuitadosPorDataCompetencia());
            // These two payment/receipt reports take true as a constructor argument, and what it
            // selects is decided inside those types.
            Relatorios.Adicionar(new PagamentosRecebimentos(true));
            Relatorios.Adicionar(new PagamentosRecebimentosSintetico(true));

            Relatorios.Adicionar(new RecebimentosCartao());       
            Relatorios.Adicionar(new RecebimentosTaxas());

            Relatorios.Adicionar(new RecebimentosPorVendedor());
            if (
                DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
            )
            { 
                // Segmentation comes in a standard and a 40-column variant, and the two are added
                // together or not at all.
                Relatorios.Adicionar(new RecebimentosPorSegmentacao());
                Relatorios.Adicionar(new RecebimentosPorSegmentacao40Colunas());
            }

            SetarModuleDependency("PessoaModulo", "ContaModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeRecebimento(); }
        }

        public override ICor Cor
        {
            get { return new CorFinanceiro(ConfiguracaoCores.Carregar().CodigoCorFinanceiros); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Recebimento(); }
        }

    }
}
