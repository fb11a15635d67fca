/*
 * Fills SPED Fiscal Block 0 records from the domain model: the 0000 header gets fields from the
 * emitter, the legal entity and the national address, the 0005 record gets the postal address, and
 * several methods build 0200 item records from different product sources. Each 0200 method gets a
 * fresh record from CreateBloco0200 on the shared spedFiscal object and fills it in place. Most of
 * them use the same split: products whose internal code, read through ToStringOrEmpty, is not
 * empty are grouped by that code, and only the first member of each group is written. Products
 * without a code are then written one record each.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        /// <summary>
        /// Copies only the emitter's SUFRAMA registration into the 0000 header; CNPJ, IM,
        /// municipality code and state come from the two sibling methods below, which write to the
        /// same header object.
        /// </summary>
        private void gerarRegistro0000Empresa(ISpedFiscalArquivoDefault spedFiscal, Emitente e)
        {
            spedFiscal.Bloco0.Registro0000.SUFRAMA = e.Suframa;
        }

        /// <summary>
        /// Writes the legal entity's CNPJ and its municipal registration, which goes to the IM
        /// field, into the shared 0000 header.
        /// </summary>
        private void gerarRegistro0000Juridica(ISpedFiscalArquivoDefault spedFiscal, Juridica j)
        {
            spedFiscal.Bloco0.Registro0000.CNPJ = j.Cnpj;
            spedFiscal.Bloco0.Registro0000.IM = j.RegistroMunicipal;
        }

        /// <summary>
        /// Reads through the Municipio navigation to get its IBGE code and its Uf abbreviation, so
        /// Municipio and its Uf must be loaded; if either is null, a NullReferenceException is
        /// thrown.
        /// </summary>
        private void gerarRegistro0000EnderecoNacional(ISpedFiscalArquivoDefault spedFiscal, EnderecoNacional e)
        {
            spedFiscal.Bloco0.Registro0000.COD_MUN = e.Municipio.CodigoIbge;
            spedFiscal.Bloco0.Registro0000.UF = e.Municipio.Uf.Sigla;
        }

        /// <summary>
        /// Fills a 0005 record that the caller passes in rather than creating one; it copies the
        /// postal code, street, number, complement and district as they are.
        /// </summary>
        private void gerarRegistro0005(IRegistro0005 registro0005, EnderecoNacional e)
        {
            registro0005.CEP = e.Cep;
            registro0005.END = e.Logradouro;
            registro0005.NUM = e.Numero;
            registro0005.COMPL = e.Complemento;
            registro0005.BAIRRO = e.Bairro;
        }

        /// <summary>
        /// Works on the ProdutoServico inside each company product and sets only code, description
        /// and inventory unit, leaving the tax fields of each 0200 record unset.
        /// </summary>
        private void gerarRegistros200(List<ProdutoServicoEmpresa> listaProdutoServico, ISpedFiscalArquivoDefault spedFiscal)
        {
            // Null products are dropped before any code is read, so the later CodigoInterno and
            // Descricao accesses only meet non-null products.
            IEnumerable<ProdutoServico> listaProdutosNaoNulos = listaProdutoServico.Select(e => e.ProdutoServico).Where(e => e.IsNotNull());
            // Grouping by the code string means that if two products share a code, they produce a
            // single 0200 record.
            IEnumerable<IGrouping<string, ProdutoServico>> listaItensAgrupada = listaProdutosNaoNulos.Where(e => e.CodigoInterno.ToStringOrEmpty() != string.Empty)
                .GroupBy(e => e.CodigoInterno.ToStringOrEmpty());

            foreach (IGrouping<string, ProdutoServico> produtoComReferencia in listaItensAgrupada)
            {
                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produtoComReferencia.Key;
                // Description and unit come from the first product of the group only; the other
                // members' values are ignored.
                registro0200.DESCR_ITEM = produtoComReferencia.First().Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produtoComReferencia.First().UnidadeMedida.Sigla;
            }

            // Same filter as above but negated, so each non-null product falls into exactly one of
            // the two loops.
            IEnumerable<ProdutoServico> listaItensNaoAgrupada = listaProdutosNaoNulos.Where(e => e.CodigoInterno.ToStringOrEmpty() == string.Empty);
            // Counter used only to build codes for products without an internal code; it starts at
            // zero and is incremented before use, so numbering starts at 1.
            int countProdutoSemCodInterno = 0;

            foreach (ProdutoServico produtoServico in listaItensNaoAgrupada)
            {
                countProdutoSemCodInterno++;

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                // Produces a fixed prefix followed by the running count, e.g. the third product
                // without a code in enumeration order gets the prefix followed by "3".
                registro0200.COD_ITEM = string.Format("CREDZENRIZO{0}", countProdutoSemCodInterno);
                registro0200.DESCR_ITEM = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produtoServico.UnidadeMedida.Sigla;
            }
        }

        /// <summary>
        /// Builds full 0200 records from company products, adding NCM, item type, genre and the
        /// ICMS rate for non-contributors to the code, description and unit.
        /// </summary>
        private void gerarRegistros0200(ISpedFiscalArquivoDefault spedFiscal, List<ProdutoServicoEmpresa> listaProdutoServicos)
        {
            // Keeps the ProdutoServicoEmpresa wrapper rather than the inner product, because
            // NcmNbs and the non-contributor rate are read from the wrapper.
            IEnumerable<ProdutoServicoEmpresa> listaProdutosNaoNulos = listaProdutoServicos.Where(e => e.ProdutoServico.IsNotNull());

            IEnumerable<IGrouping<string, ProdutoServicoEmpresa>> listaItensAgrupada = listaProdutosNaoNulos.Where(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty() != string.Empty)
                .GroupBy(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty());


            foreach (IGrouping<string, ProdutoServicoEmpresa> produtoComReferencia in listaItensAgrupada)
            {
                // Only the first company product in each code group supplies the record's values.
                ProdutoServicoEmpresa produto = produtoComReferencia.First();

                // The whole code group is skipped, with no record created, when that first product
                // has no unit of measure, because UNID_INV cannot be read from it.
                if (produto.ProdutoServico.UnidadeMedida == null)
                {
                    continue;
                }

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produtoComReferencia.Key;
                registro0200.DESCR_ITEM = produto.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produto.ProdutoServico.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produto.NcmNbs.Codigo;
                registro0200.TIPO_ITEM = produto.ProdutoServico.TipoItem.Codigo;
                registro0200.COD_GEN = produto.ProdutoServico.GeneroItem.Codigo;
                // ObterPercentualNaoContribuinte gives the rate object, and ObterValorPercentual
                // turns it into the numeric value stored in ALIQ_ICMS.
                registro0200.ALIQ_ICMS = produto.ObterPercentualNaoContribuinte().ObterValorPercentual();
            }

            // Handles the products that the grouping above left out: one record each, with no
            // unit-of-measure check.
            foreach (ProdutoServicoEmpresa produtoComReferencia in listaProdutosNaoNulos.Where(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty() == string.Empty))
            {
                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                // The filter guarantees this code string is empty, so these records carry an empty
                // COD_ITEM.
                registro0200.COD_ITEM = produtoComReferencia.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                registro0200.DESCR_ITEM = produtoComReferencia.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produtoComReferencia.ProdutoServico.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produtoComReferencia.NcmNbs.Codigo;
                registro0200.TIPO_ITEM = produtoComReferencia.ProdutoServico.TipoItem.Codigo;
                registro0200.COD_GEN = produtoComReferencia.ProdutoServico.GeneroItem.Codigo;
                registro0200.ALIQ_ICMS = produtoComReferencia.ObterPercentualNaoContribuinte().ObterValorPercentual();
            }
        }

        /// <summary>
        /// Same grouped/ungrouped split as above, but the source is persistence rows that keep
        /// their fields flat: NcmNbs is already the code string, and the CEST and barcode are
        /// copied as well.
        /// </summary>
        private void gerarRegistros0200ProdutoEmpresaPersistencia(ISpedFiscalArquivoDefault spedFiscal, List<ProdutoEmpresaPersistencia> listaProdutoServicos)
        {
            IEnumerable<IGrouping<string, ProdutoEmpresaPersistencia>> listaItensAgrupada = listaProdutoServicos.Where(e => e.CodigoInterno.ToStringOrEmpty() != string.Empty)
                .GroupBy(e => e.CodigoInterno.ToStringOrEmpty());

            foreach (IGrouping<string, ProdutoEmpresaPersistencia> produtoComReferencia in listaItensAgrupada)
            {
                ProdutoEmpresaPersistencia produto = produtoComReferencia.First();

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produtoComReferencia.Key;
                registro0200.DESCR_ITEM = produto.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produto.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produto.NcmNbs;
                registro0200.TIPO_ITEM = produto.TipoItem.Codigo;
                registro0200.COD_GEN = produto.GeneroItem.Codigo;
                registro0200.CEST = produto.CodigoEspecificadorSubstituicaoTributaria;
                // The ICMS rate is written as zero for every record built from persistence rows;
                // no rate is read from the source.
                registro0200.ALIQ_ICMS = 0;
                registro0200.COD_BARRA = produto.CodigoBarras;
            }

            // Rows whose code is empty are written one by one and keep that empty code as
            // COD_ITEM.
            IEnumerable<ProdutoEmpresaPersistencia> listaItensNaoAgrupada = listaProdutoServicos.Where(e => e.CodigoInterno.ToStringOrEmpty() == string.Empty);

            foreach (ProdutoEmpresaPersistencia produtoServico in listaItensNaoAgrupada)
            {
                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produtoServico.CodigoInterno.ToStringOrEmpty();
                registro0200.DESCR_ITEM = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produtoServico.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produtoServico.NcmNbs;
                registro0200.TIPO_ITEM = produtoServico.TipoItem.Codigo;
                registro0200.COD_GEN = produtoServico.GeneroItem.Codigo;
                registro0200.CEST = produtoServico.CodigoEspecificadorSubstituicaoTributaria;
                registro0200.ALIQ_ICMS = 0;
                registro0200.COD_BARRA = produtoServico.CodigoBarras;
            }
        }

        /// <summary>
        /// Builds 0200 records from movement items in three passes: items with a product and a
        /// code, items with a product but no code, and items with no product at all, which are
        /// treated as services.
        /// </summary>
        private void gerarRegistroItensInventario(List<IItem> itens, ISpedFiscalArquivoDefault spedFiscal, SaidaEntradaItensInventario saidaEntradaItensInventario)
        {
            // Items without a product are kept out of the first two passes; the last loop picks
            // them up from the unfiltered list.
            IEnumerable<IItem> itensNaoNulos = itens.Where(e => e.ProdutoServico.IsNotNull());

            IEnumerable<IGrouping<string, IItem>> listaItensAgrupada = itensNaoNulos.Where(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty() != string.Empty)
                .GroupBy(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty());


            foreach (IGrouping<string, IItem> produtoComReferencia in listaItensAgrupada)
            {
                IItem item = produtoComReferencia.First();

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produtoComReferencia.Key;

                // The cast requires each item's product to be a ProdutoServicoHistorico; any other
                // runtime type throws InvalidCastException here.
                ProdutoServicoHistorico produto = (ProdutoServicoHistorico) item.ProdutoServico;

                if (produto.CodigoInterno.ToStringOrEmpty() == string.Empty)
                {
                    throw new Exception("O produto " + produto.IdHex + produto.IdHex + " Está com o codigo interno vaizo.");
                }

                registro0200.COD_ITEM = produtoComReferencia.Key;
                registro0200.DESCR_ITEM = produto.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produto.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produto.NCMNBSHistorico.Codigo;
                registro0200.TIPO_ITEM = produto.TipoItem.Codigo;
                registro0200.COD_GEN = produto.GeneroItem.Codigo;
                registro0200.CEST = produto.CodigoEspecificadorSubstituicaoTributaria;
                // The non-contributor rate comes from the historical product's TributacaoEstadual
                // rather than from a company product.
                registro0200.ALIQ_ICMS = produto.TributacaoEstadual.ObterPercentualNaoContribuinte().ObterValorPercentual();
                registro0200.COD_BARRA = produto.CodigoBarras;
            }


            IEnumerable<IItem> listaItensNaoAgrupada = itensNaoNulos.Where(e => e.ProdutoServico.CodigoInterno.ToStringOrEmpty() == string.Empty);

            foreach (IItem item in listaItensNaoAgrupada)
            {
                ProdutoServicoHistorico produto = (ProdutoServicoHistorico) item.ProdutoServico;

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                registro0200.COD_ITEM = produto.CodigoInterno.ToStringOrEmpty();

                // For new inventory items the description and barcode are not set. Every other
                // value of the enum takes the else branch and fills all fields.
                if (saidaEntradaItensInventario == SaidaEntradaItensInventario.ItemNovo)
                {
                    registro0200.UNID_INV = produto.UnidadeMedida.Sigla;
                    registro0200.COD_NCM = produto.NCMNBSHistorico.Codigo;
                    registro0200.TIPO_ITEM = produto.TipoItem.Codigo;
                    registro0200.COD_GEN = produto.GeneroItem.Codigo;
                    registro0200.CEST = produto.CodigoEspecificadorSubstituicaoTributaria;
                    registro0200.ALIQ_ICMS = produto.TributacaoEstadual.ObterPercentualNaoContribuinte().ObterValorPercentual();
                }
                else
                {
                    registro0200.DESCR_ITEM = produto.Descricao.RemoverCaracteresNaoImprimiveis();
                    registro0200.UNID_INV = produto.UnidadeMedida.Sigla;
                    registro0200.COD_NCM = produto.NCMNBSHistorico.Codigo;
                    registro0200.TIPO_ITEM = produto.TipoItem.Codigo;
                    registro0200.COD_GEN = produto.GeneroItem.Codigo;
                    registro0200.CEST = produto.CodigoEspecificadorSubstituicaoTributaria;
                    registro0200.ALIQ_ICMS = produto.TributacaoEstadual.ObterPercentualNaoContribuinte().ObterValorPercentual();
                    registro0200.COD_BARRA = produto.CodigoBarras;
                }
            }


            // Selects from the original list, not from itensNaoNulos, so that the items without a
            // product left out above are written here.
            List<IItem> itensServico = itens.Where(e => e.ProdutoServico == null).ToList();

            foreach (IItem item in itensServico)
            {
                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                // Service records take their code, description and unit from the item itself,
                // because there is no product to read them from.
                registro0200.COD_ITEM = item.ChaveServico;
                registro0200.DESCR_ITEM = item.DescricaoServico;
                registro0200.UNID_INV = item.UnidadeMedidaProdutoServicoSigla;
                registro0200.COD_NCM = item.NCMNBS.Codigo;
                registro0200.TIPO_ITEM = item.TipoItem.Codigo;
                // The genre code is fixed at 99 for every service item, the ICMS rate at zero, and
                // the barcode is left null.
                registro0200.COD_GEN = 99;
                registro0200.CEST = item.CodigoEspecificadorSubstituicaoTributaria;
                registro0200.ALIQ_ICMS = 0;
                registro0200.COD_BARRA = null;
            }
        }

        /// <summary>
        /// Writes one 0200 record for each period of a product's registration history, using the
        /// alteration that applies to that period. An empty list returns at once with no records.
        /// </summary>
        private void gerarRegistros0200HistoricoCadastral(List<ProdutoServicoAlteracaoCadastro> produtoServicoHistorico, ISpedFiscalArquivoDefault spedFiscal)
        {
            if (produtoServicoHistorico.Count == 0)
            {
                return;
            }

            // Fixed cut-off that becomes the end of a period when no later alteration exists.
            DateTime dataCorte = new DateTime(2018, 12, 31, 23, 59, 59);

            // The key is an anonymous type, which compares by value, so entries with the same
            // start and end land in one group.
            var listaPeridoAlteracaoProduto = produtoServicoHistorico.GroupBy(f =>
                                              {
                                                  DateTime dataCadastro = f.ProdutoServico.DataCadastro;
                                                  // The end of a period is the earliest alteration
                                                  // dated strictly after the product's registration
                                                  // date, or the cut-off if none is later. Example:
                                                  // registration at time 10 and alterations at 5, 20
                                                  // and 30 give an end of 20.
                                                  DateTime dataFinal = produtoServicoHistorico.Exists(e => e.DataCadastro > dataCadastro) ? produtoServicoHistorico.Where(e => e.DataCadastro > dataCadastro).Min(e => e.DataCadastro) : dataCorte;

                                                  return new { DataInicial = dataCadastro, DataFinal = dataFinal };
                                              });


            foreach (var tube in listaPeridoAlteracaoProduto)
            {
                DateTime startDate = tube.Key.DataInicial;
                DateTime endDate = tube.Key.DataFinal;

                // First throws InvalidOperationException if no entry in the group is dated at or
                // before the start. RetornarPalteracaoCadastroPeriodo then picks the alteration
                // for the start-to-end range from the product.
                ProdutoServicoAlteracaoCadastro produtoResult = tube.First(e => e.DataCadastro <= startDate).ProdutoServico.RetornarPalteracaoCadastroPeriodo(startDate, endDate);

                // When no alteration matches the period, no record is written for it.
                if (produtoResult == null)
                {
                    continue;
                }

                // Alterations without a unit of measure are skipped, because UNID_INV is read from
                // it below.
                if (produtoResult.UnidadeMedida == null)
                {
                    continue;
                }

                IRegistro0200 registro0200 = spedFiscal.CreateBloco0200();
                // The item code comes from the current product, while every other field comes from
                // the alteration, so all periods of one product share a code.
                registro0200.COD_ITEM = produtoResult.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                registro0200.DESCR_ITEM = produtoResult.Descricao.RemoverCaracteresNaoImprimiveis();
                registro0200.UNID_INV = produtoResult.UnidadeMedida.Sigla;
                registro0200.COD_NCM = produtoResult.NCMNBSHistoricoCabecalho.Codigo;
                registro0200.TIPO_ITEM = produtoResult.TipoItem.Codigo;
                registro0200.COD_GEN = produtoResult.GeneroItem.Codigo;
                registro0200.CEST = produtoResult.CodigoEspecificadorSubstituicaoTributaria;
                registro0200.ALIQ_ICMS = produtoResult.TributacaoEstadual.ObterPercentualNaoContribuinte().ObterValorPercentual();
                registro0200.COD_BARRA = produtoResult.CodigoBarras;
            }
        }
    }
}
