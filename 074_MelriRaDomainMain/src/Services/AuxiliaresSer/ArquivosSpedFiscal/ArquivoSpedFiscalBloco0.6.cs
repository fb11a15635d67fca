/*
 * Builds the Bloco 0 records of a SPED Fiscal file as one part of the ArquivoSpedFiscalBloco0
 * class. Each Integrar method takes the IRegistroPrincipal, creates a record through its matching
 * Criar method, fills the fields from repository services or from ParametrosArquivoSpedFiscal, and
 * appends the record with the matching Adicionar call. The 0200 and 0210 methods both start from
 * an inner join of ParametrosArquivoSpedFiscal.ItensDocumentos with a product list. They then
 * attach child records (0220, 0210) to the 0200 record they created rather than to
 * registroPrincipal. No method here calls another, so none depends on the others having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.AuxiliaresVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresPropriedade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.MovimentacoesPadroes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NCM;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Origem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Outros.TipoOrdemServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.PlanoContasContabil;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Servicos.ListaServicos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.NetFramework.ExtendsClass.Extensions;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        #region Blocos

        /// <summary>
        /// Writes exactly one 0100 record in which every field is an empty string, so the record is
        /// present but carries no accountant data.
        /// </summary>
        private void IntegrarBloco0100(IRegistroPrincipal registroPrincipal)
        {
            IRegistro0100 registro0100 = registroPrincipal.CriarRegistro0100();
            registro0100.NOME = string.Empty;
            registro0100.CPF = string.Empty;
            registro0100.CRC = string.Empty;
            registro0100.CNPJ = string.Empty;
            registro0100.CEP = string.Empty;
            registro0100.NUM = string.Empty;
            registro0100.COMPL = string.Empty;
            registro0100.BAIRRO = string.Empty;
            registro0100.FONE = string.Empty;
            registro0100.FAX = string.Empty;
            registro0100.EMAIL = string.Empty;
            registro0100.COD_MUN = string.Empty;
            registroPrincipal.AdicionarRegistro0100(registro0100);
        }

        /// <summary>
        /// Emits at most one 0150 participant record per group returned by the repository, with the
        /// group's ObjectId as the key; a null result returns before any record is created.
        /// </summary>
        private void IntegrarBloco0150(IRegistroPrincipal registroPrincipal)
        {
            IEnumerable<IGrouping<ObjectId, Cliente>> idClientes = RepClienteService.BuscarClientesPorDocumentacaoAgrupadosConvenio();

            if (idClientes == null)
                return;

            foreach (var grupo in idClientes)
            {
                // Only the first client of each group supplies the data, so other clients under
                // the same key add nothing to the record.
                Cliente clienteConvenio = grupo.First();

                IRegistro0150 registro = registroPrincipal.CriarRegistro0150();
                // COD_PART is built from the group key rather than from the client's own id,
                // giving one code per group.
                registro.COD_PART = StringUltilityCodigo(grupo.Key);
                registro.NOME = clienteConvenio.NomeRazaoSocial.ToStringOrEmpty();
                registro.COD_PAIS = CodigoPaisPadraoBrasil;
                // CNPJ and CPF both receive the number of the first documentation entry; the code
                // does not check which kind of document it is.
                registro.CNPJ = clienteConvenio.DocumentacoesCliente.FirstOrDefault().NumeroDocumento;
                registro.CPF = clienteConvenio.DocumentacoesCliente.FirstOrDefault().NumeroDocumento;
                // IE takes the number of the first state registration, or an empty string when the
                // list is null or empty.
                registro.IE = clienteConvenio.InscricoesEstaduaisClientes.IsNotNull() && clienteConvenio.InscricoesEstaduaisClientes.Any() ? clienteConvenio.InscricoesEstaduaisClientes.FirstOrDefault().Numero : string.Empty;

                // A client with no address reaches continue before AdicionarRegistro0150, so its
                // created record is never added and the participant is left out of the file.
                if (clienteConvenio.EnderecosCliente.IsNull() || clienteConvenio.EnderecosCliente.Any() == false)
                    continue;

                var enderecoCliente = clienteConvenio.EnderecosCliente.FirstOrDefault();

                if (enderecoCliente.IsNull())
                    continue;

                // COD_MUN is read from CodigoCidade only when a Cidade object is present;
                // otherwise it keeps whatever value CriarRegistro0150 gave it.
                if (enderecoCliente.Cidade.IsNotNull())
                    registro.COD_MUN = enderecoCliente.CodigoCidade;

                registro.ENDERECO = enderecoCliente.Logradouro;
                registro.NUM = enderecoCliente.Numero;
                registro.COMPL = enderecoCliente.Complemento;
                registro.BAIRRO = enderecoCliente.Bairro;

                registroPrincipal.AdicionarRegistro0150(registro);
            }
        }

        /// <summary>
        /// Creates one 0175 record per cadastral change the repository reports for the product ids
        /// in the parameters. It then builds a 0180 record for each distinct field number found
        /// among those changes.
        /// </summary>
        private void IntegrarBloco0175(IRegistroPrincipal registroPrincipal, ParametrosArquivoSpedFiscal parametros)
        {
            // ToList runs the repository query once, so the same list can be walked twice: first
            // for 0175 and then for the distinct field numbers.
            var alteracoes = RepProdutoServicoEmpresaService.BuscarAlteracoesCadastraisDeProdutos(parametros.IdsProdutosServicos).ToList();
            if (alteracoes == null)
                return;

            foreach (var alteracao in alteracoes)
            {
                IRegistro0175 registroPrincipal0175 = registroPrincipal.CriarRegistro0175();
                // Every change gets the file's DataInicial as DT_ALT instead of a date taken from
                // the change. Its field number comes from DigitoServices.CDigito.
                registroPrincipal0175.DT_ALT = parametros.DataInicial;
                registroPrincipal0175.NR_CAMPO = DigitoServices.CDigito();

                registroPrincipal.AdicionarRegistro0175(registroPrincipal0175);
            }

            // The distinct field numbers drive the 0180 loop; changes carrying field numbers A, A
            // and B make it run twice, and DESCR_CAMPO repeats NR_CAMPO.
            var tiposCampo = alteracoes.Select(r => r.NR_CAMPO).Distinct();
            foreach (var item in tiposCampo)
            {
                IRegistro0180 registro0180 = registroPrincipal.CriarRegistro0180();
                registro0180.NR_CAMPO = item;
                registro0180.DESCR_CAMPO = item;
            }
        }

        /// <summary>
        /// Writes one 0190 record for every unit abbreviation held by the unit repository, whether
        /// or not any item uses it.
        /// </summary>
        private void IntegrarBloco0190(IRegistroPrincipal registroPrincipal)
        {
            IEnumerable<string> tiposUnidade = RepUnidadeMedidaService.BuscarTodasSiglas();

            if (tiposUnidade == null)
                return;

            tiposUnidade.ForEach(item =>
            {
                IRegistro0190 registro0190 = registroPrincipal.CriarRegistro0190();
                // UNID passes through StringUltility while DESCR keeps the raw abbreviation, so
                // the two fields can differ for the same unit.
                registro0190.UNID = StringUltility(item);
                registro0190.DESCR = item;
                registroPrincipal.AdicionarRegistro0190(registro0190);
            });
        }

        /// <summary>
        /// Writes a 0200 item record for each document item that matches a company product. It
        /// fills in code, description, barcode, unit, type, NCM or service-list code, ICMS rate and
        /// service code, then attaches 0220 unit-conversion children.
        /// </summary>
        private void IntegrarBloco0200(IRegistroPrincipal registroPrincipal, ParametrosArquivoSpedFiscal parametros)
        {
            // Inner join: one row per document item whose product reference equals a company
            // product id. A product referenced by three items yields three 0200 records, and items
            // with no match yield none.
            var produtoServicosEmpresa =
                from itens in parametros.ItensDocumentos
                join produtosEmpresa in parametros.ProdutoServicosEmpresa
                        on itens.ProdutoServicoEmpresaReferencia equals produtosEmpresa.Id
                select new { itens, produtosEmpresa };

            // Both bounds of the rate lookup are derived from DataInicial alone through the two
            // extension calls.
            DateTime datainicial = parametros.DataInicial.SetDateFistDayMonth();
            DateTime datafinal = parametros.DataInicial.SetDateLastDayMonth();

            if (produtoServicosEmpresa == null)
                return;

            foreach (var item in produtoServicosEmpresa.ToList())
            {
                var produtoServicoEmpresa = item.produtosEmpresa;

                var aliquota = RepAliquotaAppService.ObterPartilhaTributadaAliquotaNoPeriodo(datainicial, datafinal, new List<ObjectId> { produtoServicoEmpresa.Id }).FirstOrDefault();

                var registro0200 = registroPrincipal.CriarRegistro0200();
                // COD_ITEM is the string form of the company product's ObjectId, while COD comes
                // from the product's CodigoInterno.
                registro0200.COD_ITEM = produtoServicoEmpresa.Id.ToString();

                if (produtoServicoEmpresa.ProdutoServico.NotIsNull())
                    registro0200.DESCR_ITEM = StringUltility(produtoServicoEmpresa.ProdutoServico.Descricao);

                if (produtoServicoEmpresa.ProdutoServico.CodigoBarras.NotIsNull())
                    registro0200.COD_BARRA = produtoServicoEmpresa.ProdutoServico.CodigoBarras;

                registro0200.COD = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToString();

                var unidade = RepUnidadeMedidaService.FindById(produtoServicoEmpresa.UnidadeMedida);
                if (unidade.NotIsNull())
                    registro0200.UNID_INV = StringUltility(unidade.Sigla);

                var tipoitemCodigo = produtoServicoEmpresa.ProdutoServico.TipoItem.Codigo;
                // Maps the item type code to the file's code: 1 gives "02", 3 or 6 gives "07", 12
                // gives "05", and any other value gives "99". For example, code 6 fails the first
                // two tests and matches the third, giving "07".
                registro0200.TIPO_ITEM = tipoitemCodigo.Equals(1) ? "02" :
                                         tipoitemCodigo.Equals(1) ? "04" :
                                         tipoitemCodigo.Equals(3) ||
                                         tipoitemCodigo.Equals(6) ? "07" :
                                         tipoitemCodigo.Equals(12) ? "05" : "99";

                // COD_NCM is first filled with the id of the product's service-list code; the
                // block further down may replace it.
                if (produtoServicoEmpresa.ProdutoServico.NotIsNull())
                {
                    var tipoListaServicos = produtoServicoEmpresa.ProdutoServico.CodigoListaServicos;
                    if (tipoListaServicos.IsNotNull())
                        registro0200.COD_NCM = tipoListaServicos.Id.ToStringOrEmpty();
                }

                // ALIQ_ICMS follows a chain: the company product with the same id, then its state
                // taxation, then the percentual whose AliquotaReferencia equals that taxation's
                // internal rate. Any missing link leaves ALIQ_ICMS unset.
                var produtoEmpresa = parametros.ProdutoEmpresa.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.Id));
                if (produtoEmpresa.NotIsNull())
                {
                    var tributacaoEstadual = parametros.TributacaoEstadual.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.TributacaoEstadualReferencia));
                    if (tributacaoEstadual.NotIsNull())
                    {
                        ObjectId aliquotaReferencia = tributacaoEstadual.AliquotaInternaReferencia;
                        var percentualTributado = tributacaoEstadual.Percentuais.FirstOrDefault(x => x.AliquotaReferencia.Equals(aliquotaReferencia));
                        // With no matching percentual the rate is 0; a match is cast directly to
                        // IPercentualIcms to read PercentualIcms.
                        decimal aliqICMS = percentualTributado != null ?
                                           ((IPercentualIcms)percentualTributado).PercentualIcms : 0;
                        registro0200.ALIQ_ICMS = aliqICMS;
                    }
                }

                // Runs only when the first step set COD_NCM. The value is then overwritten with
                // the string form of the record found by ProdutoReferencia, when one is found.
                if (registro0200.COD_NCM.IsNotNull())
                {
                    var ncm = RepProdutoServicoEmpresaService.FindById(produtoServicoEmpresa.ProdutoServico.ProdutoReferencia);
                    if (ncm.NotIsNull())
                        registro0200.COD_NCM = ncm.ToStringOrEmpty();
                }

                // For services, the service is loaded again through RepServicoAppService by the
                // ProdutoServico id in order to read its CodigoAtividade.
                if (produtoServicoEmpresa.ProdutoServico is Servico)
                {
                    var servico = RepServicoAppService.FindById(produtoServicoEmpresa.ProdutoServico.Id);
                    if (servico.CodigoAtividade.NotIsNull())
                    {
                        Int32 atividade = servico.CodigoAtividade.Codigo.ToInt();
                        // The activity code is formatted with "00##" and split into two pieces
                        // taken at offsets 0 and 2, each two characters long, joined with a dot.
                        var codigoAtividade = atividade.ToString("00##");
                        registro0200.COD_LST = HelperString.CopiarTexto(codigoAtividade, 0, 2, true) + "." + HelperString.CopiarTexto(codigoAtividade, 2, 2, true);
                    }
                    else
                    {
                        registro0200.COD_LST = string.Empty;
                    }
                }

                // The 0220 children built below are added to registro0200 itself, after
                // registro0200 has already been added to registroPrincipal.
                registroPrincipal.AdicionarRegistro0200(registro0200);

                var itemDocumento = item.itens;
                // Selects every entry item of the same company product; the criteria compare only
                // the product reference, not dates or documents.
                var itensEntradasProdutos = RepItemEntradaProdutoService.BuscarPorCriteriaConsulta(x =>
                            x.ProdutoServicoEmpresaReferencia.Equals(itemDocumento.ProdutoServicoEmpresaReferencia));

                if (itensEntradasProdutos == null)
                {
                    continue;
                }

                foreach (var itemEntrada in itensEntradasProdutos)
                {
                    var conversao = itemEntrada.ConversaoQuantidadePreco;

                    // Entries without a conversion factor produce no 0220 record.
                    if (HelperObject.IsNull(conversao.FatorConversao))
                    {
                        continue;
                    }

                    // Type code 7 depends only on the product, so for such a product this skips
                    // every entry and no 0220 record is written.
                    if (produtoServicoEmpresa.ProdutoServico.TipoItem.Codigo.Equals(7))
                    {
                        continue;
                    }

                    var registro0220 = registro0200.CriarRegistro0220();
                    // UNID_CONV is the unit of the document item's product, not of the entry.
                    // Every 0220 under one item therefore carries the same unit, and only FAT_CONV
                    // varies.
                    registro0220.UNID_CONV = itemDocumento.ProdutoServico.UnidadeMedida.Sigla;
                    registro0220.FAT_CONV = conversao.FatorConversao.Fator;

                    // The null-conditional chain gives an empty barcode when ProdutoServico is
                    // null or the conversion to ProdutoHistorico yields null.
                    var produtoHistorico = itemDocumento.ProdutoServico?.To<ProdutoHistorico>();
                    registro0220.COD_BARRA = produtoHistorico?.CodigoBarras ?? string.Empty;
                    registro0200.AdicionarRegistro0220(registro0220);
                }
            }
        }

        /// <summary>
        /// Writes a 0200 record for each document item that matches a produced company product,
        /// filled much as in IntegrarBloco0200. It then derives 0210 component rows from that
        /// product's technical sheet, one row per raw material.
        /// </summary>
        private void IntegrarBloco0210(IRegistroPrincipal registroPrincipal, ParametrosArquivoSpedFiscal parametros)
        {
            var produtoProduzidos =
                from itens in parametros.ItensDocumentos
                join produtosProduzidoEmpresa in parametros.ProdutoProduzidoEmpresa
                        on itens.ProdutoServicoEmpresaReferencia equals produtosProduzidoEmpresa.Id
                select new { itens, produtosProduzidoEmpresa };

            if (produtoProduzidos == null)
                return;

            foreach (var item in produtoProduzidos.ToList())
            {

                var produtoProduzido = item.produtosProduzidoEmpresa;
                var registro0200 = registroPrincipal.CriarRegistro0200();
                registro0200.COD_ITEM = produtoProduzido.Id.ToString();

                if (produtoProduzido.ProdutoServico.NotIsNull())
                    registro0200.DESCR_ITEM = StringUltility(produtoProduzido.ProdutoServico.Descricao);

                if (produtoProduzido.ProdutoServico.CodigoBarras.NotIsNull())
                    registro0200.COD_BARRA = produtoProduzido.ProdutoServico.CodigoBarras;

                // Because the join key ties ProdutoServicoEmpresaReferencia to
                // produtoProduzido.Id, COD here holds the same id string as COD_ITEM.
                registro0200.COD = item.itens.ProdutoServicoEmpresaReferencia.ToString();

                var unidade = RepUnidadeMedidaService.FindById(produtoProduzido.UnidadeMedida);
                if (unidade.NotIsNull())
                    registro0200.UNID_INV = StringUltility(unidade.Sigla);

                var tipoitemCodigo = produtoProduzido.ProdutoServico.TipoItem.Codigo;
                registro0200.TIPO_ITEM = tipoitemCodigo.Equals(1) ? "02" :
                                         tipoitemCodigo.Equals(1) ? "04" :
                                         tipoitemCodigo.Equals(3) ||
                                         tipoitemCodigo.Equals(6) ? "07" :
                                         tipoitemCodigo.Equals(12) ? "05" : "99";

                if (produtoProduzido.ProdutoServico.NotIsNull())
                {
                    // When the product has no service-list code, a new CodigoListaServicos
                    // instance is used instead. COD_NCM then takes that new instance's Id rather
                    // than staying unset.
                    var tipoListaServicos = produtoProduzido.ProdutoServico.CodigoListaServicos != null ?
                                            produtoProduzido.ProdutoServico.CodigoListaServicos :
                                            new CodigoListaServicos();
                    if (tipoListaServicos.NotIsNull())
                        registro0200.COD_NCM = tipoListaServicos.Id.ToStringOrEmpty();
                }

                var produtoEmpresa = parametros.ProdutoEmpresa.FirstOrDefault(x => x.Id.Equals(produtoProduzido.Id));
                if (produtoEmpresa.NotIsNull())
                {
                    var tributacaoEstadual = parametros.TributacaoEstadual.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.TributacaoEstadualReferencia));
                    if (tributacaoEstadual.NotIsNull())
                    {
                        ObjectId aliquotaReferencia = tributacaoEstadual.AliquotaInternaReferencia;
                        var percentualTributado = tributacaoEstadual.Percentuais.FirstOrDefault(x => x.AliquotaReferencia.Equals(aliquotaReferencia));
                        // The is test returns 0 both when no percentual matches and when the match
                        // does not implement IPercentualIcms.
                        decimal aliqICMS = percentualTributado is IPercentualIcms ?
                                           ((IPercentualIcms)percentualTributado).PercentualIcms : 0;
                        registro0200.ALIQ_ICMS = aliqICMS;
                    }
                }

                if (registro0200.COD_NCM.IsNotNull())
                {
                    var ncm = RepProdutoServicoEmpresaService.FindById(produtoProduzido.ProdutoServico.ProdutoReferencia);
                    if (ncm.NotIsNull())
                        registro0200.COD_NCM = ncm.ToStringOrEmpty();
                }

                if (produtoProduzido.ProdutoServico is Servico)
                {
                    var servico = RepServicoAppService.FindById(produtoProduzido.ProdutoServico.Id);
                    if (servico.CodigoAtividade.NotIsNull())
                    {
                        Int32 atividade = servico.CodigoAtividade.Codigo.ToInt();
                        var codigoAtividade = atividade.ToString("00##");
                        registro0200.COD_LST = HelperString.CopiarTexto(codigoAtividade, 0, 2, true) + "." + HelperString.CopiarTexto(codigoAtividade, 2, 2, true);
                    }
                    else
                    {
                        registro0200.COD_LST = string.Empty;
                    }
                }

                registroPrincipal.AdicionarRegistro0200(registro0200);

                // Products without a technical sheet or without a raw-material list keep their
                // 0200 record but get no 0210 rows.
                if (produtoProduzido.FichaTecnica.IsNull() || produtoProduzido.FichaTecnica.MateriasPrimas.IsNull())
                {
                    continue;
                }

                var materiasPrimas = produtoProduzido.FichaTecnica.MateriasPrimas;
                // Materials are grouped by ProdutoServicoEmpresa, so repeated lines for the same
                // material are merged into one component row.
                var materiasPrimasGrupos = materiasPrimas.GroupBy(x => x.ProdutoServicoEmpresa);

                foreach (var grupo in materiasPrimasGrupos)
                {
                    var registro0210 = registro0200.CriarRegistro0210();
                    // Quantities are summed and losses averaged, and each result is divided by
                    // PrevisaoProducao. For example, two lines of one material with quantities 4
                    // and 6, losses 2 and 4, and PrevisaoProducao 5 give QTD_COMP 10/5 = 2 and
                    // PERDA 3/5 = 0.6.
                    var quaTotalMateriaPrima = grupo.Sum(x => x.QuantidadeProduto);
                    var perdaMedia = grupo.Average(x => x.PerdaProduto);
                    // The component code is the CodigoInterno of the first material in the group,
                    // not the company product id used for COD_ITEM.
                    registro0210.COD_ITEM_COMP = grupo.FirstOrDefault().Produto.CodigoInterno.ToStringOrEmpty();
                    registro0210.QTD_COMP = quaTotalMateriaPrima / produtoProduzido.FichaTecnica.PrevisaoProducao;
                    registro0210.PERDA = perdaMedia / produtoProduzido.FichaTecnica.PrevisaoProducao;
                }
            }
        }
        #endregion

    }
}
