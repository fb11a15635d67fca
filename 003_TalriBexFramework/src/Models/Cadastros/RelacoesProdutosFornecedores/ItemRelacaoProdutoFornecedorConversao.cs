/*
 * Builds a supplier–product relation item from raw ids. SetarItemRelacaoProdutoFornecedor stores
 * the supplier's code, then resolves the supplier, product/service, conversion factor and fiscal
 * operation. Each starts as a null object and is replaced only when its id or code finds data. The
 * first three are looked up by id in InformacaoPropriedade, and the fiscal operation by CFOP code
 * in InformacaoPadrao.
 */
using System.Linq;
using TalriBex.Framework.Models.Cadastros.FatoresConversao.Objects;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais.Objects;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores
{
    public class ItemRelacaoProdutoFornecedorConversao
    {
        public string CodigoFornecedor { get; private set; }
        public Pessoa FornecedorReferencia { get; private set; } = new PessoaNull();
        public ProdutoServicoEmpresa ProdutoServicoEmpresaReferencia { get; private set; } = new ProdutoServicoEmpresaNull();
        public Fator FatorConversaoReferencia { get; private set; } = new FatorNull();
        public OperacaoFiscal OperacaoFiscalReferencia { get; private set; } = new OperacaoFiscalNull();

        public void SetarItemRelacaoProdutoFornecedor(string codigoFornecedor, int idFornecedor, int idProdutoServico, int idFatorConversao, int? codigoCfop)
        {
            CodigoFornecedor = codigoFornecedor;

            SetarFornecedor(idFornecedor);
            SetarProdutoServicoEmpresa(idProdutoServico);
            SetarFatorConversao(idFatorConversao);
            SetarOperacaoFiscal(codigoCfop);
        }

        private void SetarFornecedor(int idFornecedor)
        {
            // Zero or negative ids keep PessoaNull, as in the product and factor setters below.
            // SingleOrDefault throws when one id yields several entries.
            if (idFornecedor > 0)
                FornecedorReferencia = new Pessoa(InformacaoPropriedade.Pessoas[idFornecedor].SingleOrDefault());
        }

        private void SetarProdutoServicoEmpresa(int idProdutoServico)
        {
            if (idProdutoServico > 0)
                ProdutoServicoEmpresaReferencia = new ProdutoServicoEmpresa(InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServico].SingleOrDefault());
        }

        private void SetarFatorConversao(int idFatorConversao)
        {
            if (idFatorConversao > 0)
                FatorConversaoReferencia = new Fator(InformacaoPropriedade.FatoresConversao[idFatorConversao].SingleOrDefault());
        }

        private void SetarOperacaoFiscal(int? codigoCfop)
        {
            // A missing or zero CFOP leaves OperacaoFiscalNull, as does a code with no entry in
            // InformacaoPadrao.OperacoesFiscais.
            if (!codigoCfop.HasValue || codigoCfop == 0)
                return;

            var operacaofiscal = InformacaoPadrao.OperacoesFiscais[codigoCfop.Value].SingleOrDefault();

            if (operacaofiscal == null)
                return;

            // Only the id as text, the CFOP code and the CompoeTotalNota flag are carried into the
            // new OperacaoFiscal.
            OperacaoFiscalReferencia = new OperacaoFiscal(operacaofiscal.Id.ToString(), operacaofiscal.Cfop.Codigo, operacaofiscal.CompoeTotalNota);
        }
    }
}
