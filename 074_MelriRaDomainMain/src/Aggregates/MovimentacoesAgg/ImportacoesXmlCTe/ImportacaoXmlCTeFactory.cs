/*
 * Collects the arguments for ImportacaoXmlCTe one at a time through chained Setar methods and
 * builds the object in Criar. Each setter stores its value in a private field and returns the same
 * factory, so the calls can come in any order within one expression. Fields that were never set
 * stay null and are passed to the constructor as null, where only Fornecedor, PlanoConta and
 * CentroCusto are checked. Criar does not clear the fields, so one factory can build several
 * instances from the same values, and a later setter call overwrites the earlier value.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlCTe
{
    public class ImportacaoXmlCTeFactory
    {
        /// <summary>
        /// Only one of these two documents needs to be set for the created object to read its
        /// number and issue time. When both are set, the CTe is the one read.
        /// </summary>
        private CTe _conhecimentoTransporteEletronico;
        private CTeOs _conhecimentoTransporteEletronicoOrdemServico;
        private Pessoa _empresa;
        private CentroCusto _centroCusto;
        private PlanoConta _planoConta;
        private Conta _conta;
        private string _nomeUsuario;
        private Pessoa _fornecedor;
        private IEnumerable<ObjectId> _movimentacoesReferencias;

        /// <summary>
        /// Returning this is what lets the calls chain, as in new
        /// ImportacaoXmlCTeFactory().SetarFornecedor(f).SetarPlanoConta(p).SetarCentroCusto(c).Criar().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarConhecimentoTransporteEletronico(CTe conhecimentoTransporteEletronico)
        {
            _conhecimentoTransporteEletronico = conhecimentoTransporteEletronico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarConhecimentoTransporteEletronicoOrdemServico(CTeOs conhecimentoTransporteEletronicoOrdemServico)
        {
            _conhecimentoTransporteEletronicoOrdemServico = conhecimentoTransporteEletronicoOrdemServico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarEmpresa(Pessoa empresa)
        {
            _empresa = empresa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            _centroCusto = centroCusto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarPlanoConta(PlanoConta planoConta)
        {
            _planoConta = planoConta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarConta(Conta conta)
        {
            _conta = conta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarFornecedor(Pessoa fornecedor)
        {
            _fornecedor = fornecedor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTeFactory SetarMovimentacoesReferencias(IEnumerable<ObjectId> movimentacoesReferencias)
        {
            _movimentacoesReferencias = movimentacoesReferencias;
            return this;
        }

        /// <summary>
        /// The arguments follow the constructor's order, with _fornecedor before _empresa. Both are
        /// Pessoa, so swapping them would still compile but would swap Fornecedor and Empresa in
        /// the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlCTe Criar()
            => new ImportacaoXmlCTe(_conhecimentoTransporteEletronico, _conhecimentoTransporteEletronicoOrdemServico, _fornecedor, _empresa, _planoConta, _centroCusto, _conta, _nomeUsuario, _movimentacoesReferencias);
    }
}
