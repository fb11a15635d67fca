/*
 * A chained builder that gathers everything needed to construct an ImportacaoXmlNFe and then hands
 * it over in one constructor call. Each Setar method stores its argument in one field and returns
 * the same instance, so the setters can be chained in any order before Criar. No input is checked
 * here. A setter that is never called leaves its field null, and that null is passed on to the
 * constructor. Criar does not reset the fields, so calling it again builds another import from the
 * same values unless a setter has changed them in between.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    /// <summary>
    /// The setters and Criar are virtual, so a subclass can override any step of the build.
    /// </summary>
    public class ImportacaoXmlNFeFactory
    {
        #region Variables

        private RelacaoProdutoFornecedor _relacaoProdutoFornecedor;
        private NFe _notaFiscalEletronica;
        /// <summary>
        /// _empresa and _fornecedor share the Pessoa type and differ only in which setter fills
        /// them, so swapping the calls compiles and silently swaps the roles.
        /// </summary>
        private Pessoa _empresa;
        private CentroCusto _centroCusto;
        private PlanoConta _planoConta;
        private Conta _conta;
        private string _nomeUsuario;
        private INCMNBSService _ncmnbsService;
        private Pessoa _fornecedor;
        /// <summary>
        /// Only the reference is kept; the sequence is not enumerated here, so a lazy query reaches
        /// the import still unevaluated.
        /// </summary>
        private IEnumerable<Tanque> _tanques;

        #endregion Variables

        #region Criar

        /// <summary>
        /// Like every setter below, this assigns without a null check and returns this, so a chain
        /// such as SetarNotaFiscalEletronica(n).SetarEmpresa(e).Criar() works.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarRelacaoProdutoFornecedor(RelacaoProdutoFornecedor relacaoProdutoFornecedor)
        {
            _relacaoProdutoFornecedor = relacaoProdutoFornecedor;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarNotaFiscalEletronica(NFe notaFiscalEletronica)
        {
            _notaFiscalEletronica = notaFiscalEletronica;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarEmpresa(Pessoa empresa)
        {
            _empresa = empresa;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarCentroCusto(CentroCusto centroCusto)
        {
            _centroCusto = centroCusto;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarPlanoConta(PlanoConta planoConta)
        {
            _planoConta = planoConta;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarConta(Conta conta)
        {
            _conta = conta;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarNcmNbsService(INCMNBSService ncmnbsService)
        {
            _ncmnbsService = ncmnbsService;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarFornecedor(Pessoa fornecedor)
        {
            _fornecedor = fornecedor;
            return this;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFeFactory SetarTanques(IEnumerable<Tanque> tanques)
        {
            _tanques = tanques;
            return this;
        }

        /// <summary>
        /// Returns a new instance on every call; each import gets the values the fields hold at
        /// that moment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ImportacaoXmlNFe Criar()
        {
            // The arguments are passed by position in the order the constructor expects, which is
            // not the order the fields are declared or set: fornecedor comes before empresa, and
            // planoConta before centroCusto. Reordering the two Pessoa arguments would still
            // compile.
            return new ImportacaoXmlNFe(_notaFiscalEletronica,
                _relacaoProdutoFornecedor, _fornecedor, _empresa, _planoConta, _centroCusto, _conta, _nomeUsuario,
                _ncmnbsService, _tanques);
        }

        #endregion Criar
    }
}
