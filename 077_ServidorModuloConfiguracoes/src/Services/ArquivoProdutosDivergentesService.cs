/*
 * Writes a stock-divergence report, with stock and physical quantities per product, to a
 * semicolon-separated file held in one static ArquivoFactory. Callers run Criar, then
 * SetarCaminho, then Adicionar for each product, then Salvar. Salvar has the file object write its
 * rows and then rewrites the file with a header line on top.
 */
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace Servidor.Modulo.Configuracoes.Services
{
    public class ArquivoProdutosDivergentesService
    {
        private static ArquivoFactory<ArquivoProdutoDivergente> _arquivo;

        public static void Criar()
        {
            _arquivo = new ArquivoFactory<ArquivoProdutoDivergente>();
        }

        public static void SetarCaminho(string caminho)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, string.Format(Messages.exception_Invalido, "_arquivo", nameof(ArquivoProdutosServicosService)));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(caminho), string.Format(Messages.exception_Invalido, "caminho", nameof(ArquivoProdutosServicosService)));
            _arquivo.Arquivo.CaminhoDoArquivo = caminho;
        }

        public static void Adicionar(ProdutoDivergenciaEstoqueFisicoDto produto)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, "O arquivo não foi criado.");

            // Maps the DTO field by field into a ProdutoDivergente built through the fluent
            // builder and hands it to the file object.
            _arquivo.Arquivo.AdicionarProduto(ProdutoDivergente.Criar()
                .ComAtivo(produto.Ativo)
                .ComCodigoInterno(produto.CodigoInterno)
                .ComDescricao(produto.Descricao)
                .ComQuantidadeEstoque(produto.QuantidadeEstoque)
                .ComQuantidadeFisico(produto.QuantidadeFisico)
                .ComDivergente(produto.Divergente)
            .Build());
        }

        public static void Salvar()
        {
            _arquivo.Arquivo.Salvar();
            // Rebuilds the path from CaminhoDoArquivo and Nome, reads every line, puts the header
            // first and overwrites the file. Criar and SetarCaminho must have run before this.
            var arquivo = File.ReadAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome)).ToList();
            arquivo.Insert(0, "ATIVO;CODIGOINTERNO;DESCRICAO;QUANTIDADEESTOQUE;QUANTIDADEFISICO;DIVERGENTE");
            File.WriteAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome), arquivo);
        }
    }
}
