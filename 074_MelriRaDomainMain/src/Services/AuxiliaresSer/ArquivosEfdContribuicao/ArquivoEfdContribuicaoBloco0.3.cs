/*
 * Copies values from domain entities into the Block 0 records of an EFD-Contribuições file held by
 * the shared ArquivoFactory. Nothing is returned: each method writes into that shared file object.
 * The three Registro0000 overloads each set only the header fields their argument supplies, so a
 * caller combines them to fill the header. Records 0190, 0400 and 0450 are created from
 * Registro0140 and then added back to it. The chart of accounts is added through Registro0001.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBloco0
    {
        private void GerarRegistro0000(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, Juridica juridica)
        {
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.CNPJ = juridica.Cnpj;
        }

        private void GerarRegistro0000(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, EnderecoNacional enderecoNacional)
        {
            // Both COD_MUN and UF are read through the address's Municipio, so the municipality
            // and its Uf must be loaded.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.COD_MUN = enderecoNacional.Municipio.CodigoIbge;
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.UF = enderecoNacional.Municipio.Uf.Sigla;
        }

        private void GerarRegistro0000(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, Emitente emitente)
        {
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.SUFRAMA = emitente.Suframa;
        }

        /// <summary>
        /// Gives the first entry whose runtime type is Matriz. Other people are skipped by the type
        /// test, so the as cast cannot produce a wrong type. An empty sequence, or one with no
        /// Matriz, gives null.
        /// </summary>
        private Matriz ObterMatriz(IEnumerable<Pessoa> matrizes)
        {
            var matriz = matrizes.FirstOrDefault(x => x is Matriz) as Matriz;
            return matriz;
        }

        private void GerarRegistro0100Crc(IRegistro0100 registro0100, Fisica fisica)
        {
            // The CRC comes from the accountant attached to the natural person, so both
            // Contabilista and its Crc must be set.
            registro0100.CRC = fisica.Contabilista.Crc.Numero;
        }

        private void GerarRegistro0100Cnpj(IRegistro0100 registro0100, Fisica fisica)
        {
            // This CNPJ belongs to the accounting firm linked to the accountant, not to the person
            // passed in.
            registro0100.CNPJ = fisica.Contabilista.CnpjContabilidade;
        }

        private void GerarRegistro0100(IRegistro0100 registro0100, EnderecoNacional enderecoNacional)
        {
            // Address fields are copied as stored, with no trimming or case change. COD_MUN uses
            // the same IBGE code source as record 0000.
            registro0100.CEP = enderecoNacional.Cep;
            registro0100.END = enderecoNacional.Logradouro;
            registro0100.NUM = enderecoNacional.Numero;
            registro0100.COMPL = enderecoNacional.Complemento;
            registro0100.BAIRRO = enderecoNacional.Bairro;
            registro0100.COD_MUN = enderecoNacional.Municipio.CodigoIbge;
        }

        private void GerarRegistro0190(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, IUnidadeMedida unidade)
        {
            // Each call creates and adds a new 0190 record. No duplicate check is done here, so
            // passing the same unit twice adds two records.
            var registro0190 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.CriarRegistro0190();

            registro0190.UNID = unidade.Sigla;
            registro0190.DESCR = unidade.Descricao;

            efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.AdicionarRegistro0190(registro0190);
        }

        public void GerarRegistro0400(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, IEnumerable<INaturezaOperacao> naturezas)
        {
            // Adds one 0400 record per nature, and none for an empty sequence.
            foreach (var natureza in naturezas)
            {
                var registro0400 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.CriarRegistro0400();

                // The numeric code is converted to text, for example 5102 becomes "5102".
                registro0400.COD_NAT = natureza.Codigo.ToString();
                registro0400.DESCR_NAT = natureza.Descricao;

                efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.AdicionarRegistro0400(registro0400);
            }
        }

        public void GerarRegistro0450(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, DocumentoFiscalEletronico nfe)
        {
            // A null or empty observation adds no 0450 record. Whitespace-only text passes this
            // check and, after Trim, gives an empty TXT.
            if (string.IsNullOrEmpty(nfe.ObservacaoInteresseFisco))
                return;

            var observacaoFisco = nfe.ObservacaoInteresseFisco.ToUpper().Trim();

            var registro0450 = efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.CriarRegistro0450();

            // COD_INF is the document's Id as text, so the code is tied to that document.
            registro0450.COD_INF = nfe.Id.ToString();
            registro0450.TXT = observacaoFisco;

            efdContribuicao.Arquivo.Versao.Bloco0.Registro0140.AdicionarRegistro0450(registro0450);
        }

        public void GerarRegistro0500(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, PlanoContaContabil plano)
        {
            // Unlike the child records above, the 0500 entry comes from plano.Obter() and is added
            // under Registro0001, not Registro0140.
            efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0500(plano.Obter());
        }
    }
}
