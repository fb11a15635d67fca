/*
 * Collects return items for a semicolon-separated ICMS-ST file in one static ArquivoFactory and
 * then writes that file to disk. Callers must run Criar first, then SetarCaminho, then Adicionar
 * once per item, and finally Salvar. Every method reads or replaces the same static _arquivo, so
 * two exports running at the same time would share one file. Salvar lets the library write the
 * rows, then prepends a header line by reading and rewriting the whole file.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.IO;
using System.Linq;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.Services
{
    public class ArquivoDevolucaoIcmsStSimplesNacionalService
    {
        /// <summary>
        /// Shared by every caller in the process and null until Criar runs.
        /// </summary>
        private static ArquivoFactory<ArquivoDevolucaoIcmsStSimplesNacional> _arquivo;

        public static void Criar()
        {
            // Replaces any earlier instance, so items added before a second Criar are dropped.
            _arquivo = new ArquivoFactory<ArquivoDevolucaoIcmsStSimplesNacional>();
        }

        public static void SetarCaminho(string caminho)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, string.Format(Messages.exception_Invalido, nameof(_arquivo), nameof(ArquivoDevolucaoIcmsStSimplesNacionalService)));
            // Only null or empty text is rejected; the file name is not part of this value and
            // comes from Arquivo.Nome when Salvar joins the two.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(caminho), string.Format(Messages.exception_Invalido, nameof(caminho), nameof(ArquivoDevolucaoIcmsStSimplesNacionalService)));

            _arquivo.Arquivo.CaminhoDoArquivo = caminho;
        }

        public static void Adicionar(DevolucaoIcmsStSimplesNacionalItemDto devolucaoIcmsStSimplesNacionalItemDto)
        {
            AssertionConcern.AssertArgumentTrue(_arquivo != null, "O arquivo não foi criado.");
            AssertionConcern.AssertArgumentNotNull(devolucaoIcmsStSimplesNacionalItemDto, string.Format(Messages.exception_Invalido, nameof(devolucaoIcmsStSimplesNacionalItemDto), nameof(ArquivoDevolucaoIcmsStSimplesNacionalService)));

            // Copies the DTO's fifteen fields one by one into a newly built entry; the header
            // added in Salvar names fifteen columns in this same order.
            _arquivo.Arquivo.AdicionarDevolucaoIcmsStSimplesNacional(
                DevolucaoIcmsStSimplesNacional.Criar()
                .ComCnpj(devolucaoIcmsStSimplesNacionalItemDto.Cnpj)
                .ComRazaoSocial(devolucaoIcmsStSimplesNacionalItemDto.RazaoSocial)
                .ComChaveAcesso(devolucaoIcmsStSimplesNacionalItemDto.ChaveAcesso)
                .ComDataEmissao(devolucaoIcmsStSimplesNacionalItemDto.DataEmissao)
                .ComNumero(devolucaoIcmsStSimplesNacionalItemDto.Numero)
                .ComNumeroItem(devolucaoIcmsStSimplesNacionalItemDto.NumeroItem)
                .ComDescricaoItem(devolucaoIcmsStSimplesNacionalItemDto.DescricaoItem)
                .ComNcm(devolucaoIcmsStSimplesNacionalItemDto.Ncm)
                .ComQuantidade(devolucaoIcmsStSimplesNacionalItemDto.Quantidade)
                .ComIcmsStTotal(devolucaoIcmsStSimplesNacionalItemDto.IcmsStTotal)
                .ComIcmsStUnitario(devolucaoIcmsStSimplesNacionalItemDto.IcmsStUnitario)
                .ComQuantidadeInventario(devolucaoIcmsStSimplesNacionalItemDto.QuantidadeInventario)
                .ComDescricaoItemInventario(devolucaoIcmsStSimplesNacionalItemDto.DescricaoItemInventario)
                .ComValorRestituir(devolucaoIcmsStSimplesNacionalItemDto.ValorRestituir)
                .ComCusto(devolucaoIcmsStSimplesNacionalItemDto.Custo)
                .Build());
        }

        public static void Salvar()
        {
            // No assertion guards this method, so Criar and SetarCaminho must already have run or
            // _arquivo is null here.
            _arquivo.Arquivo.Salvar();

            // The saved file is read back whole into memory so that a line can go in front of it;
            // the path is rebuilt from the same folder and name the library used.
            var lines = File.ReadAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome)).ToList();

            lines.Insert(0,
                "CNPJ EMIT;NOME EMIT;CHAVE NFE;DT EMI NFE;NÚMERO NFE;ITEM MERC;DESCR MERC;NCM;QTD MERC;ICMS-ST RETIDO TOTAL;ICMS-ST RETIDO UM;QTD MERC INV;DESCR MERC INV;VLR A RESTITUIR;CUSTO;");

            // Overwrites the file with the header at index 0 followed by every line the library
            // wrote.
            File.WriteAllLines(Path.Combine(_arquivo.Arquivo.CaminhoDoArquivo, _arquivo.Arquivo.Nome), lines);
        }
    }
}
