/*
 * Builds block 0 of an EFD-Contribuições file from database layout queries. CriarBloco0 creates
 * one EFDContribuicaoDbModelsCD for the options' database and passes it, with the options and the
 * shared file factory, to each register builder in turn. Each builder reads rows from that layout
 * model, and in some cases from domain services, and writes them into registers created on
 * efdContribuicao.Arquivo.Versao.Bloco0, so the output state lives in that factory object. The
 * 0400, 0450 and 0500 builders check the registers already in Bloco0.Registros0002XX to avoid
 * repeats. The 0205 step reads back the 0200 registers that the item loop created.
 */
using System;
using System.Linq;
using System.Numerics;
using MelriRa.Application.DataAccess.Main.Dao;
using MelriRa.Application.Main.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.ComprasAgg;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Models.Bhz;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Models.Db;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Models.Powersul;
using MelriRa.Infrastructure.Crosscutting.NetFramework;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Log;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MongoDB.Bson;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBloco0
    {
        public ArquivoEfdContribuicaoBloco0 CriarBloco0(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Block 0 is only built when the layout option is "db". For any other layout, nothing
            // is added and the same instance is returned.
            if (opcoes.Layout == "db")
            {
                var layoutDb = new EFDContribuicaoDbModelsCD(opcoes.BancoDados);
                CriarRegistro0000(opcoes, efdContribuicao, layoutDb);
                CriarRegistro0140(opcoes, efdContribuicao, layoutDb);
                CriarRegistro0200(opcoes, efdContribuicao, layoutDb);
                CriarRegistro0400(opcoes, efdContribuicao, layoutDb);
                CriarRegistro0450(opcoes, efdContribuicao, layoutDb);
                CriarRegistro0500(opcoes, efdContribuicao, layoutDb);
            }

            return this;
        }

        private void CriarRegistro0000(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, EFDContribuicaoDbModelsCD layoutDb)
        {
            var empresa = new EmpresaService(opcoes.BancoDados).RetornarPorId(EmpresaEmitenteId: opcoes.EmpresaEmitenteId);

            // The version code comes from the layout's 0000 row and is passed through the
            // factory's field-filling rule before it is stored.
            efdContribuicao
                .Arquivo
                .Versao
                .Bloco0
                .CriarRegistro0000()
                .COD_VER = new EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>().FormaPreenchimentoCampoRegistros.COD_VER(layoutDb._0000(opcoes));

            // The activity indicator and the legal-nature indicator are computed from the
            // company's CNPJ and the reporting period.
            var result = new TipoEscrituracaoEfdContribuicaoResult().Calcular(new TipoEscrituracaoEfdContribuicaoQuery
            {
                CnpjEmpresa = empresa.CNPJ,
                DataFinal = opcoes.DataFinal,
                DataInicial = opcoes.DataInicial
            });
            efdContribuicao
                .Arquivo
                .Versao
                .Bloco0
                .CriarRegistro0000()
                .IND_ATIV = result.IndicadorAtividade;
            efdContribuicao
                .Arquivo
                .Versao
                .Bloco0
                .CriarRegistro0000()
                .IND_NAT_PJ = result.NaturezaPessoa;
        }

        private void CriarRegistro0140(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, EFDContribuicaoDbModelsCD layoutDb)
        {

            var filiais = layoutDb._0140(opcoes).ToList();

            foreach (var filial in filiais)
            {
                var registro = efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0140();
                registro.COD_EST = filial.COD_EST;
                registro.IE = filial.IE;
                registro.IM = filial.IM;
                registro.CEP_CIDADE = filial.CEP_CIDADE;
                // An empty or null city becomes "Nao informado" so the field is never blank. All
                // other fields are copied from the row as they are.
                registro.CIDADE = string.IsNullOrEmpty(filial.CIDADE) ? "Nao informado" : filial.CIDADE;
                registro.CODMUN = filial.CODMUN;
                registro.CNPJ = filial.CNPJ;
                registro.COMPLEMENTO = filial.COMPLEMENTO;
                registro.EMAIL = filial.EMAIL;
                registro.FAX = filial.FAX;
                registro.FONE = filial.FONE;
                registro.LOGR_COMPL = filial.LOGR_COMPL;
                registro.LOGRADOURO = filial.LOGRADOURO;
                registro.NOME = filial.NOME;
                registro.NUM = filial.NUM;
                registro.PAIS = filial.PAIS;
                registro.UF = filial.UF;
                registro.BAIRRO = filial.BAIRRO;
                registro.SUFRAMA = filial.SUFRAMA;
            }

        }

        private void CriarRegistro0200(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, EFDContribuicaoDbModelsCD layoutDb)
        {
            // The item ids come from the layout's 0200 sequence. The product lookup turns them
            // into full product records.
            var idsProdutos = layoutDb._Seq0200(opcoes).Select(x => x.ID_ITEM);

            var servicoprodutos = new ProdutoServicoService(opcoes.BancoDados)
                .RetornarTodosPorIdentificador(idsProdutos).ToList();

            // The product count is kept for the 0205 threshold used further down.
            var countprodutos = servicoprodutos.Count;

            var unidadeMedidaService = new UnidadeMedidaService(opcoes.BancoDados);
            foreach (var x in servicoprodutos)
            {

                var registro = efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0200();
                registro.CEST = x.CestCodigo;
                registro.COD_BARRA = x.CodigoBarras;
                registro.COD_GEN = null;
                registro.COD_ITEM = x.Codigo;
                registro.COD_LST = null;
                // A product with no NCM code gets "999".
                registro.COD_NCM = x.NcmCodigo == null ? "999" : x.NcmCodigo;
                registro.DESCR_ITEM = x.Descricao;
                registro.INF_COMPL = null;
                registro.UNID_INV = null;
                // The item type is 9 when Servico is 'O' or Tipo is 'S'. Otherwise it is 0.
                registro.TIPO_ITEM = x.Servico == 'O'  || x.Tipo == 'S' ? 09 : 0;

                // The three unit ids are looked up separately. A unit that is not found yields
                // null. A missing default unit leaves UNID_INV null, and a missing second or third
                // unit produces no 0220 for it.
                var unidadeMedidaPadrao = unidadeMedidaService.RetornarPorIdOld(x.UnidadeMedidaPadraoId);
                var unidadeMedidaDe = unidadeMedidaService.RetornarPorIdOld(x.UnidadeMedidaPadraoId2);
                var unidadeMedidaPara = unidadeMedidaService.RetornarPorIdOld(x.UnidadeMedidaPadraoId3);

                registro.UNID_INV = unidadeMedidaPadrao != null ? unidadeMedidaPadrao.Codigo : null;

                if (unidadeMedidaDe != null)
                {
                    // The second unit becomes a 0220 child with its own conversion factor and the
                    // product's barcode.
                    var registro0220 =
                       efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0200().CriarRegistro0220();

                    registro0220.UNID_CONV = unidadeMedidaDe.Codigo;
                    registro0220.FAT_CONV = unidadeMedidaDe.FatorConversao;
                    registro0220.COD_BARRA = x.CodigoBarras;
                }

                // The third unit adds another 0220 only when it exists. Otherwise the loop moves
                // to the next product.
                if (unidadeMedidaPara == null) continue;
                {
                    var registro0220 =
                       efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0200().CriarRegistro0220();

                    registro0220.UNID_CONV = unidadeMedidaPara.Codigo;
                    registro0220.FAT_CONV = unidadeMedidaPara.FatorConversao;
                    registro0220.COD_BARRA = x.CodigoBarras;
                }

            }

            // Every 0200 register now in block 0 is read back, so that prior code and description
            // values can be attached to it.
            var registros = efdContribuicao.Arquivo.Versao.Bloco0.Registros0002XX.Where(r => r.REG == "0200").ToList();

            foreach (var registro0200 in registros)
            {
                var codigo = ((Registro0200)registro0200).COD_ITEM;

                // Single throws when no fetched product, or more than one, has this item code. The
                // product's id is turned into a MongoDB ObjectId to query its recorded changes.
                var alteracoes = new ProdutoServicoAlteracaoCadastroService(opcoes.BancoDados)
                    .Find(new ObjectId(servicoprodutos.Single(p => p.Codigo.Equals(codigo)).Id.ToString()), TipoCadastro.ProdutoServico).ToList();

                // A 0205 is created only when this product's change count is at least the number
                // of fetched products. For example, with 3 products, a product needs 3 or more
                // recorded changes.
                if (alteracoes.Count >= countprodutos)
                {
                    IRegistro0205 registro0205 = ((Registro0200)registros.Single(x=>((Registro0200) x).COD_ITEM.Equals(codigo))).CriarRegistro0205();
                    // ForEach assigns on every pass, so when several code or description changes
                    // exist, the last one in the list is the value kept.
                    alteracoes.OfType<ProdutoServicoAlteracaoCadastroCodigo>().ToList().ForEach(a => registro0205.COD_ANT_ITEM = a.ValorAnterior);
                    alteracoes.OfType<ProdutoServicoAlteracaoCadastroDescricao>().ToList().ForEach(a => registro0205.DESCR_ANT_ITEM = a.ValorAnterior);
                }
            }

        }

        private void CriarRegistro0400(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, EFDContribuicaoDbModelsCD layoutDb)
        {
            var naturezas = layoutDb._0400(opcoes);

            foreach (var natureza in naturezas)
            {
                var codigoNatureza = natureza.COD_NAT;

                // A nature code that already has a 0400 register is skipped, so each COD_NAT
                // appears once.
                if (efdContribuicao.Arquivo.Versao.Bloco0.Registros0002XX.OfType<IRegistro0400>().Any(a => a.COD_NAT == codigoNatureza)) continue;

                var registro = efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0400();
                registro.COD_NAT = natureza.COD_NAT;
                registro.DESCR_NAT = natureza.DESCR_NAT;
            }
        }

        private void CriarRegistro0450(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao,
                                  EFDContribuicaoDbModelsCD layoutDb)
        {
            var observacoes = layoutDb._0450(opcoes);

            foreach (var observacao in observacoes)
            {
                var observacaoInteresseFisco = observacao.TXT.ToUpper();

                // Texts are compared after ToUpper, so "obs" and "OBS" yield a single 0450, which
                // keeps the first one's code.
                if (efdContribuicao.Arquivo.Versao.Bloco0.Registros0002XX.OfType<IRegistro0450>().Any(a => a.TXT.ToUpper() == observacaoInteresseFisco)) continue;

                var registro = efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0450();
                registro.COD_INF = observacao.COD_INF;
                registro.TXT = observacao.TXT;
            }
        }

        private void CriarRegistro0500(OpcoesGeracaoEfdContribuicao opcoes, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao,
                                  EFDContribuicaoDbModelsCD layoutDb)
        {
            var registro = efdContribuicao.Arquivo.Versao.Bloco0;

            // The whole chart of accounts is loaded once and searched in memory for each row.
            var plano = new PlanoContaContabilService(opcoes.BancoDados).RetonarTodos().ToList();

            var bloco0Registro0500 = layoutDb._0500(opcoes);

            foreach (var r in bloco0Registro0500)
            {
                var codigoContabil = r.COD_CTA;

                // Rows whose account code is not in the chart are dropped. SingleOrDefault throws
                // if two chart entries share a code.
                var pc = plano.SingleOrDefault(x => x.Codigo.Equals(codigoContabil));

                if (pc == null) continue;

                var reg0500 = registro.Registros0002XX.OfType<IRegistro0500>().FirstOrDefault(x => x.COD_CTA.Equals(codigoContabil));

                // An account that already has a 0500 register is not added again.
                if (reg0500 != null) continue;

                var registro0500 = registro.CriarRegistro0500();
                registro0500.COD_CTA = r.COD_CTA;
                registro0500.CTA = r.CTA;
                registro0500.COD_GRP = r.COD_GRP;
                registro0500.NOME_CTA = r.NOME_CTA;
                // The change date is taken from the chart entry's registration date, not from the
                // layout row.
                registro0500.DT_ALT = pc.DataCadastro;
                registro0500.IND_CTA = r.IND_CTA;
                registro0500.NIVEL = r.NIVEL;
            }
        }
    }
}
