/*
 * Exports product tax data (ICMS, IPI, PIS, COFINS, IBS/CBS, prices and stock) to a
 * semicolon-separated file through one static ArquivoFactory shared by all callers. The sequence
 * is Criar, then SetarCaminho with a non-empty folder, then Adicionar for each product, and
 * finally Salvar. Adicionar copies the DTO into a ProdutoServico with a fluent builder, stripping
 * semicolons from free-text fields. Salvar lets the file object write its content, then reads it
 * back and rewrites it with the column header as the first line.
 */
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace Servidor.Modulo.Configuracoes.Services
{
    public class ArquivoProdutosServicosService
    {
        private static ArquivoFactory<ArquivoProdutoServico> _arquivo;

        public static void Criar()
        {
            _arquivo = new ArquivoFactory<ArquivoProdutoServico>();
        }

        /// <summary>
        /// Requires Criar first, and the assertion rejects a null or empty path before it is
        /// assigned.
        /// </summary>
        public static void SetarCaminho(string caminho)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, string.Format(Messages.exception_Invalido, "_arquivo", nameof(ArquivoProdutosServicosService)));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(caminho), string.Format(Messages.exception_Invalido, "caminho", nameof(ArquivoProdutosServicosService)));
            _arquivo.Arquivo.CaminhoDoArquivo = caminho;
        }

        /// <summary>
        /// Both the factory and the DTO are checked before anything is built, so a failed assertion
        /// leaves the file's rows unchanged.
        /// </summary>
        public static void Adicionar(ProdutoTributosListaDto produtoTributos)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, "O arquivo não foi criado.");
            AssertionConcern.AssertArgumentNotNull(produtoTributos, string.Format(Messages.exception_Invalido, "produtoTributos", nameof(ArquivoProdutosServicosService)));

            // Every semicolon is removed from the internal code, barcode, description, NCM and
            // CEST text, because the semicolon is the column separator and would shift later
            // columns; "Parafuso; aço" becomes "Parafuso aço". The ?. keeps null values null
            // instead of throwing.
            _arquivo.Arquivo.AdicionarProdutoServico(ProdutoServico.Criar()
                .ComId(produtoTributos.Id)
                .ComCodigoInterno(produtoTributos.CodigoInterno?.Replace(";", ""))
                .ComCodigoBarras(produtoTributos.CodigoBarras?.Replace(";", ""))
                .ComDescricao(produtoTributos.Descricao?.Replace(";", ""))
                .ComNcm(produtoTributos.Ncm?.Replace(";", ""))
                .ComCest(produtoTributos.Cest?.Replace(";", ""))
                .ComCst(produtoTributos.Cst)
                .ComPercentualIcms(produtoTributos.PercentualIcms)
                .ComCstIpi(produtoTributos.CstIpi)
                .ComPercentualIpi(produtoTributos.PercentualIpi)
                .ComCstPis(produtoTributos.CstPis)
                .ComPercentualPis(produtoTributos.PercentualPis)
                .ComCstCofins(produtoTributos.CstCofins)
                .ComPercentualCofins(produtoTributos.PercentualCofins)
                .ComEstoqueQuantidade(produtoTributos.QuantidadeEstoque)
                .ComPrecoCusto(produtoTributos.PrecoCusto)
                .ComPrecoVenda(produtoTributos.PrecoVenda)
                .ComCfop(produtoTributos.Cfop)
                .ComCstIbsCbs(produtoTributos.CstIbsCbs)
                .ComBaseCalculoIbsCbs(produtoTributos.PercentualBaseIbsCbs)
                .ComPercentualIbs(produtoTributos.PercentualIbs)
                .ComPercentualCbs(produtoTributos.PercentualCbs)
                .ComClassificacaoFiscal(produtoTributos.ClassificacaoTributariaIbsCbs)
                .ComCodigoBeneficioFiscal(produtoTributos.CodigoBeneficioFiscal)
                .ComCodigoBeneficioFiscalPresumido(produtoTributos.CodigoBeneficioFiscalPresumido)
                .ComPercentualPresumido(produtoTributos.PercentualPresumido)
                .Build());
        }

        /// <summary>
        /// The file object's Salvar runs first so there is a file on disk at CaminhoDoArquivo
        /// combined with Nome to read back.
        /// </summary>
        public static void Salvar()
        {
            _arquivo.Arquivo.Salvar();
            // Reads the whole saved file into a list so the header can be inserted at index 0,
            // then writes all lines back to the same path.
            var arquivo = File.ReadAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome)).ToList();
            arquivo.Insert(0, "ID;IDPRODUTO;CODIGOINTERNO;CODIGOBARRAS;DESCRICAO;NCM;CEST;CST;PERCENTUALICMS;CSTIPI;PERCENTUALIPI;CSTPIS;PERCENTUALPIS;CSTCOFINS;PERCENTUALCOFINS;QUANTIDADE;PRECOCUSTO;PRECOVENDA;AJUSTARESTOQUE;ATUALIZARPRECOCUSTO;ATUALIZARPRECOVENDA;CFOP;CSTIBSCBS;BASECALCULOIBSCBS;PERCENTUALIBS;PERCENTUALCBS;CLASSIFICACAOFISCALIBSCBS;CBENEF;CBENEFPRESUMIDO;PERCENTUALPRESUMIDO");
            File.WriteAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome), arquivo);
        }
    }
}
