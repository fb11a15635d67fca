/*
 * Builds Block 0 records of a SPED Fiscal file. Per-item child records hang under a 0200 record:
 * 0206 fuel code, 0220 unit conversion and 0221 atomic item. Shared table records are appended to
 * caller-owned lists without duplicates: 0190 units, 0450 and 0460 observations, and 0480
 * groupers. Each child is created through its parent or list and only added back once its
 * conditions hold, so a skipped case leaves nothing behind. Table codes come from the list count,
 * so the order of calls decides each code. A reflection helper reports which properties differ
 * between two record objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.AgrupadoresContas;
using MelriRa.Application.Main.Dto.Empresa;
using MelriRa.Application.Main.Dto.Movimentacoes.MovimentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.CriarNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposArquivoSPED;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CustosVO.TiposSpedFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.EstoqueVO.CondicoesProprietario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.EstoqueVO.TiposUsoMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.EstoqueVO.TipoVersaoNFe;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.CRT;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.CSOSN;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.CST;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.ImpostosTipos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.Modalidade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.Tabelas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        private void GerarRegistro0206(ParametrosArquivoSpedFiscal parametros, IRegistro0200 registro0200, IProdutoServicoEmpresa p)
        {           
            // The type test comes before the cast below. A product that is not a DerivadoPetroleo,
            // or a cleared EscriturarRegistro0206 flag, produces no 0206.
            if (p.ProdutoServico is DerivadoPetroleo && parametros.EscriturarRegistro0206)
            {
                // A petroleum product without an ANP product type gets no 0206 record.
                if (((DerivadoPetroleo)p.ProdutoServico).TipoProdutoAnp != null)
                {
                    IRegistro0206 v = registro0200.CriarRegistro0206();

                    // The ANP type code is written as text into COD_COMB.
                    v.COD_COMB = ((DerivadoPetroleo)p.ProdutoServico).TipoProdutoAnp.Codigo.ToString();

                    registro0200.AdicionarRegistro0206(v);
                }
            }            
        }

        private void GerarRegistro0220(IRegistro0200 registro0200, IProdutoServicoEmpresa p)
        {
            // The record starts as null so that it can be created lazily. A product with no unit
            // conversions never creates or adds a 0220.
            IRegistro0220 v = default(IRegistro0220);
            foreach (
               IUnidadeConversao un in
                   p.ProdutoServico.UnidadesConversoes)
            {
                // Only the first conversion creates the record and sets COD_ITEM to the item's
                // internal code.
                if (v == null)
                {
                    v = registro0200.CriarRegistro0220();

                    v.COD_ITEM = p.ProdutoServico.CodigoInterno;
                }

                // Each pass assigns these two fields on the same record, so the one added 0220
                // carries the factor and origin unit of the last conversion in the list.
                v.FATOR_CONV = un.Fator;
                v.UNID_CONV = un.UnidadeMedidaOrigem.Sigla;
            }

            if (v != null) registro0200.AdicionarRegistro0220(v);
        }

        private void GerarRegistro0221(ParametrosArquivoSpedFiscal parametros, IRegistro0200 registro0200, IProdutoServicoEmpresa p)
        {
            IRegistro0221 v = default(IRegistro0221);
            // Only items whose TipoItem code is 0 get a 0221, and only when EscriturarRegistro0221
            // is set. The item is recorded as its own atomic item with a contained quantity of 1.
            if (p.ProdutoServico.TipoItem.Codigo == 00 && parametros.EscriturarRegistro0221)
            {
                v = registro0200.CriarRegistro0221();

                v.COD_ITEM_ATOMICO = p.ProdutoServico.CodigoInterno;

                v.QTD_CONTIDA = 1;

                registro0200.AdicionarRegistro0221(v);
            }
        }

        private void GerarRegistro0190(CadastroSingleton cadastroSpedSingleton, List<IRegistro0190> registros0190, string unidMedida)
        {
            // The unit is looked up in the singleton's unit list, ignoring case and surrounding
            // spaces. For example, "kg " matches a registered "KG".
            IUnidadeMedida unidadeMedida = cadastroSpedSingleton.UnidadeMedidaList.FirstOrDefault(x => x.Sigla.Trim().ToUpper() == unidMedida.Trim().ToUpper());

            // Deduplication compares against the registered Sigla rather than the raw input.
            // Inputs that differ only in case or spacing therefore yield a single 0190.
            if (registros0190.Any(a => a.UNID == unidadeMedida.Sigla) == false) //Somente gerar se já não houver um registro com a unidade.
            {
                IRegistro0190 v0190 = default(IRegistro0190);
                
                v0190 = registros0190.CriarRegistro0190();

                v0190.UNID = unidadeMedida.Sigla;
                v0190.DESCR = unidadeMedida.Descricao;

                registros0190.AdicionarRegistro0190(v0190);
            }
        }

        public void GerarRegistro0450(List<IRegistro0450> Registros0450, string observacao)
        {
            // A text already present, compared without regard to case or surrounding spaces, is
            // not added again. Null or empty observations are skipped.
            if (Registros0450.Any(a => a.TXT.ToUpper().Trim() == observacao.ToUpper().Trim()) == false)
            {
                if (!string.IsNullOrEmpty(observacao))
                {
                    IRegistro0450 v0450 = default(IRegistro0450);
                    v0450 = Registros0450.CriarRegistro0450();

                    // Codes are sequential by position in the list. With two observations already
                    // listed, the new one gets COD_OBS "3".
                    v0450.COD_OBS = (Registros0450.Count + 1).ToString();
                    v0450.TXT = observacao;

                    Registros0450.AdicionarRegistro0450(v0450);
                }
            }
        }

        public void GerarRegistro0460(List<IRegistro0460> Registros0460, string observacao)
        {
            IRegistro0460 v0460 = default(IRegistro0460);
            // The double negation reads as "no existing entry has this text". The rest follows the
            // same rules as 0450, numbered within the 0460 list.
            if (!Registros0460.Any(a => a.TXT.ToUpper().Trim() == observacao.ToUpper().Trim()) == true)
            {
                if (!string.IsNullOrEmpty(observacao))
                {
                    v0460 = Registros0460.CriarRegistro0460();

                    v0460.COD_OBS = (Registros0460.Count + 1).ToString();
                    v0460.TXT = observacao;

                    Registros0460.AdicionarRegistro0460(v0460);
                }
            }
        }

        public void GerarRegistro0480(List<IRegistro0480> Registros0480, string codigoContabil)
        {
            // Unlike the observation methods, this match is exact and case-sensitive on DESCR_AGL,
            // which holds the accounting code passed in.
            if (Registros0480.Any(x => x.DESCR_AGL.Equals(codigoContabil)) == false)
            {
                IRegistro0480 v0480 = default(IRegistro0480);
                v0480 = Registros0480.CriarRegistro0480();

                // With one grouper already listed, the new one gets COD_AGL "2".
                v0480.COD_AGL = (Registros0480.Count + 1).ToString();
                v0480.DESCR_AGL = codigoContabil;

                Registros0480.AdicionarRegistro0480(v0480);
            }
        }

        /// <summary>
        /// Each public property of the new object's type is read by name on both objects and
        /// compared as a string via ToStringOrEmpty. Only properties whose values differ are
        /// returned.
        /// </summary>
        private List<PropriedadeAlterada> RetornarPropriedadesAlteradas(object novoObjeto, object antigoObjeto)
        {
            Type novoType = novoObjeto.GetType();
            Type velhoType = antigoObjeto.GetType();

            return (from propriedade in novoType.GetProperties()
                    let novoValor = HelperObject.ToStringOrEmpty(novoType.GetProperty(propriedade.Name).GetValue(novoObjeto, null))
                    let velhoValor = HelperObject.ToStringOrEmpty(velhoType.GetProperty(propriedade.Name).GetValue(antigoObjeto, null))
                    where propriedade.Name.Equals("COD_MUN")
                        ? HelperObject.ToStringOrEmpty(novoType.GetProperty("UF").GetValue(novoObjeto, null)) == HelperObject.ToStringOrEmpty(velhoType.GetProperty("UF").GetValue(antigoObjeto, null)) && novoValor != velhoValor
                        : novoValor != velhoValor
                    select new PropriedadeAlterada
                    {
                        // The field number comes from the property's AtributoNumeroCampo
                        // description, and the old object's value is kept as the prior data.
                        NumeroDoCampo = HelperAttribute.RetornarDescricaoDoAtributoPelaPropriedade<AtributoNumeroCampo>(propriedade),
                        DadoAnterior = HelperObject.ToStringOrEmpty(velhoType.GetProperty(propriedade.Name).GetValue(antigoObjeto, null))
                    }).ToList();
        }
    }
}
