/*
 * Builds a semicolon-separated NCM correlation file through one static ArquivoFactory shared by
 * the whole process. Callers run Criar, then SetarCaminho, then Adicionar once per row, then
 * Salvar. SetarCaminho and Adicionar assert that the factory exists. Adicionar turns each DTO into
 * a CorrelacaoNcm through a fluent builder. Salvar lets the file object write, then reopens the
 * written file and prepends the column header line.
 */
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using ArquivoCorrelacaoNcm = MelriRa.Infrastructure.Crosscutting.NetFramework.File.ArquivoCorrelacaoNcm;

namespace Servidor.Modulo.Configuracoes.Services
{
    public class ArquivoCorrelacaoNcmService
    {
        /// <summary>
        /// A single static instance, so only one correlation file can be in progress at a time and
        /// every caller in the process shares it.
        /// </summary>
        private static ArquivoFactory<ArquivoCorrelacaoNcm> _arquivo;

        public static void Criar()
        {
            // Calling Criar again replaces the factory, and rows added to the previous one are no
            // longer reachable from here.
            _arquivo = new ArquivoFactory<ArquivoCorrelacaoNcm>();
        }
        
        public static void SetarCaminho(string caminho)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, string.Format(Messages.exception_Invalido, "_arquivo", nameof(ArquivoCorrelacaoNcmService)));
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(caminho), string.Format(Messages.exception_Invalido, "caminho", nameof(ArquivoCorrelacaoNcmService)));
            _arquivo.Arquivo.CaminhoDoArquivo = caminho;
        }

        public static void Adicionar(ProdutoCorrelacaoNcmDto produtoCorrelacaoNcmDto)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, "O arquivo não foi criado.");
            AssertionConcern.AssertArgumentNotNull(produtoCorrelacaoNcmDto, string.Format(Messages.exception_Invalido, "produtoCorrelacaoNcmDto", nameof(ArquivoCorrelacaoNcmService)));

            _arquivo.Arquivo.AdicionarCorrelacoesNcm(CorrelacaoNcm.Criar()
                .ComEmpresa(produtoCorrelacaoNcmDto.Empresa)
                .ComCodigoInterno(produtoCorrelacaoNcmDto.CodigoInterno)
                .ComDescricao(produtoCorrelacaoNcmDto.Descricao)
                .ComNcmAnterior(produtoCorrelacaoNcmDto.NcmAnterior)
                .ComNcmAtual(produtoCorrelacaoNcmDto.NcmAtual)
                .Build());
        }

        public static void Salvar()
        {
            _arquivo.Arquivo.Salvar();
            // The lines are read back whole, the header goes in at index 0 and the file is
            // overwritten at the same path, so the header ends up as the first line.
            var arquivo = File.ReadAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome)).ToList();
            arquivo.Insert(0, "EMPRESA;CODIGOINTERNO;DESCRICAO;NCM ANTERIOR;NCM ATUAL");
            File.WriteAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome), arquivo);
        }
    }
}
