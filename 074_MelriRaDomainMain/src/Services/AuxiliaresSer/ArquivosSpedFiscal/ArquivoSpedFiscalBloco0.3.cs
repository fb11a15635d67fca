/*
 * Builds the Block 0 reference records of a SPED Fiscal file and adds each one to the Registro0001
 * collections of the shared spedFiscal object: units (0190), fixed-asset goods (0300) with their
 * use data (0305), natures of operation (0400), complementary texts (0450), observations (0460),
 * accounts (0500) and cost centers (0600). The 0190, 0300, 0400, 0450, 0460 and 0500 builders look
 * for a matching record first and reuse it, so repeated calls for the same key do not add a second
 * line. CriarRegistro0300 calls 0305 and 0500 for a new asset, and 0305 calls 0600, so one asset
 * can yield four records. Observation codes come from the counter gaCTDNQ0rt, which both 0460
 * overloads and CriarRegistro0470 advance.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
	public partial class ArquivoSpedFiscalBloco0
	{
        private static void CriarRegistro0190(IUnidadeMedida unidadeMedida, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Units are matched by exact Sigla, so each unit symbol appears once however many
            // items use it.
            if (spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0190.Any(x => x.UNID == unidadeMedida.Sigla))
                return;

            IRegistro0190 registro0190 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0190();
            registro0190.UNID = unidadeMedida.Sigla;
            registro0190.DESCR = unidadeMedida.Descricao;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0190(registro0190);
        }

        public static void CriarRegistro0300(IProdutoServicoEmpresa produtoServicoEmpresa, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, CentroCusto centroCusto, int? numeroDaParcela = null)
        {
            // Asset records are written only when Block G is to be filled in, and so are their
            // dependent 0305, 0500 and 0600 records.
            if (!parametros.EscriturarBlocoG)
                return;

            var produtoServico = produtoServicoEmpresa.ProdutoServico;
            // A null TipoItem gives null here, which is not equal to 8, so items without a type
            // are skipped too.
            if (produtoServico.TipoItem?.Codigo != 8) /// Si Tipo de Porduto Serviço não for IMOBILIZADO não criar.
                return;

            var codigoInterno = produtoServico.CodigoInterno.ToStringOrEmpty();
            if (string.IsNullOrWhiteSpace(codigoInterno))
                return;

            // An asset already in the file is not rebuilt. Only its NR_PARC is updated, and only
            // when a parcel number is given. Its 0305, 0500 and 0600 records are therefore created
            // only on the first call.
            IRegistro0300 registro0300 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0300(codigoInterno);
			if (registro0300.IsNotNull())
            {                
                if (numeroDaParcela.HasValue)
                    registro0300.NR_PARC = numeroDaParcela; 
                return;
			}

            // When IsEmptyUseNull turns the entry account into null, the general CodigoContabil is
            // used. The same value goes into COD_CTA and into the 0500 lookup below, so the asset
            // and its account record agree.
            var contaContabilEntrada = produtoServico.CodigoContabilEntrada.IsEmptyUseNull() ?? produtoServico.CodigoContabil;
            registro0300 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0300();
            registro0300.COD_IND_BEM = codigoInterno;
            registro0300.IDENT_MERC = IdentificacaoDoTipoDeMercadoria.MercadoriaDoEstoque;
            registro0300.DESCR_ITEM = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis();
            registro0300.COD_CTA = contaContabilEntrada;
            // Copied even when null, so a new asset created without a parcel number has no
            // NR_PARC.
            registro0300.NR_PARC = numeroDaParcela;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0300(registro0300);

            // 0305 goes first and 0500 second. Both run only after the 0300 has been added.
            CriarRegistro0305(produtoServicoEmpresa, parametros, spedFiscal, centroCusto);
            CriarRegistro0500(contaContabilEntrada, parametros, spedFiscal);
        }

        public static void CriarRegistro0305(IProdutoServicoEmpresa produtoServicoEmpresa, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, CentroCusto centroCusto)
        {
            if (!parametros.EscriturarBlocoG)
                return;

            var produtoServico = produtoServicoEmpresa.ProdutoServico;
            if (string.IsNullOrWhiteSpace(produtoServico.CodigoInterno.ToStringOrEmpty()))
                return;

            if (centroCusto.IsNull()) // (31/07/2015) Arquivo sem registro 0305 é valido, mas se há no SPEDFiscal o 0300 é obrigatório o 0305.
                return;

            // No search is made for an existing 0305. The 0300 early return is what keeps this to
            // one per asset when called through CriarRegistro0300.
            var registro0305 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0305();
            registro0305.COD_CCUS = centroCusto.CodigoUnico;
            registro0305.FUNC = produtoServico.Observacao;
            registro0305.VIDA_UTIL = "48"; ///(12/11/2015) A portaria 47/2015 mudou esse campo de obrigatorio,para conforme (cód/31) da consulta lei 1601/2002. Como não sei o que mais faz sentido, deixei sempre 48, para interpretação do inspetor

            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0305(registro0305);

            // Each new 0305 triggers a 0600 for its cost center, and CriarRegistro0600 does not
            // check for duplicates.
            CriarRegistro0600(spedFiscal, centroCusto);
        }

        public static void CriarRegistro0400(Movimentacao movimentacao, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // Callers must pass a NotaFiscal that has a NaturezaOperacao. With the as cast, any
            // other Movimentacao gives null and the next line throws.
            INaturezaOperacao natureza = (movimentacao as NotaFiscal).NaturezaOperacao;
            if (spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ContemRegistro0400(natureza.Codigo.ToStringOrEmpty()))
                return;

            IRegistro0400 registro0400 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0400();
            registro0400.COD_NAT = natureza.Codigo.ToStringOrEmpty();
            registro0400.DESCR_NAT = natureza.Descricao;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0400(registro0400);
        }

        public static string CriarRegistro0450(string observacao, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            // A blank text creates no record and returns an empty code, so callers can store the
            // result without checking it.
            if (string.IsNullOrWhiteSpace(observacao))
                return string.Empty;

			// Texts already registered reuse their code, so equal observations across documents
			// share one 0450 line.
			IRegistro0450 registro0450 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0450PorTexto(observacao);
			if (registro0450.IsNotNull())
                return registro0450.COD_INF;


			registro0450 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0450();
            // The code is a new Guid string with its separators stripped by the helper. It is
            // unique per text, not sequential.
            registro0450.COD_INF = System.Guid.NewGuid().ToString().RemoverPontoBarraHifen();
            registro0450.TXT = observacao.Trim();
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0450(registro0450);

            return registro0450.COD_INF;
        }

        public static string CriarRegistro0460(Movimentacao movimentacao, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var nf = movimentacao as NotaFiscal;

            // Movements that are not a NotaFiscal return an empty code instead of failing.
            if (nf.IsNull())
                return string.Empty;

            if (string.IsNullOrEmpty(nf.Observacao))
                return string.Empty;

			IRegistro0460 registro0460 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0460PorTexto(nf.Observacao);
			if (registro0460.IsNull())
            {
				registro0460 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0460();
				// The shared counter is incremented before use. If it stands at 3, this record
				// gets COD_OBS "4" and the next new observation gets "5".
				gaCTDNQ0rt++;
				registro0460.COD_OBS = gaCTDNQ0rt.ToStringOrEmpty();
                registro0460.TXT = nf.Observacao.Trim();
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0460(registro0460);

                return registro0460.COD_OBS;
            }

            // An existing record with a null code still yields an empty string here.
            return registro0460.COD_OBS ?? string.Empty;
        }

        public static string CriarRegistro0460(string observacao, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            if (string.IsNullOrEmpty(observacao))
                return string.Empty;

            // A text matches in either of two ways: it is equal after CSV formatting and trimming,
            // or it is equal once the spaces between words are removed. Texts that differ only in
            // spacing therefore reuse one code.
            IRegistro0460 registro0460 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0460.FirstOrDefault(x => x.TXT.FormatToCSV().Trim() == observacao.FormatToCSV().Trim() || (x.TXT ?? string.Empty).RemoverEspacoEntrePalavra() == observacao.RemoverEspacoEntrePalavra());
			if (registro0460.IsNull())
            {
                registro0460 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0460();
				gaCTDNQ0rt++;
				registro0460.COD_OBS = gaCTDNQ0rt.ToStringOrEmpty();
                registro0460.TXT = observacao.Trim();
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0460(registro0460);

                return registro0460.COD_OBS;
            }

            return registro0460.COD_OBS;
        }

        private static void CriarRegistro0470(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region Mensagem para recolhimento da guia no registro 0460
            var notasMovimentadas = i5bTwFZHQF.OfType<NotaFiscalCompra>();
            // A record is added only when the ICMS-ST values of the purchase notes in i5bTwFZHQF
            // add up to more than zero and the modality is Prazo. If the sum is zero, or the
            // modality is different, nothing is written.
            if (notasMovimentadas.Sum(x => x.ValoresNotaFiscalHelper.ValorTotalNotaFiscal.SubstituicaoTributaria.ValorSubstituicaoTributaria) > 0 && parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Prazo)
            {
                IRegistro0460 registro0460 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0460();
                // This shares the counter with both CriarRegistro0460 overloads, so the numbers
                // stay in one sequence across all 0460 records.
                gaCTDNQ0rt++;

				// The assigned number is kept so that other records can point to this observation
				// by its code.
				ContadorObservacaoIcmsSt = gaCTDNQ0rt;

                registro0460.COD_OBS = gaCTDNQ0rt.ToString();
                registro0460.TXT = "ICMS-ST retido na fonte";
                spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0460(registro0460);
            }
            #endregion
        }

		private static void CriarRegistro0500(string codigoContabil, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
		{
            if (string.IsNullOrWhiteSpace(codigoContabil))
                return;

            // An account already in the file is not added again.
            if (spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0500(codigoContabil).IsNotNull())
                return;

            // When the code is not found in SlbT9FnlBK, contaContabil is null and every field
            // below takes its fallback.
            var contaContabil = SlbT9FnlBK.FirstOrDefault(x => x.Codigo == codigoContabil);

            IRegistro0500 registro0500 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0500();
            // A found account dates its change from the ticks of Versao, counted from DateTime's
            // zero point. A missing account uses the period start in parametros.DataInicial.
            registro0500.DT_ALT = contaContabil.IsNotNull() ? new DateTime().AddTicks(contaContabil.Versao.Ticks) : parametros.DataInicial;
            registro0500.COD_NAT_CC = contaContabil?.CodigoNatureza?.Referencia.IsEmptyUseNull() ?? "01";// Deveria ser igual a 01, pois a mais usada é Ativo.
            registro0500.IND_CTA = contaContabil?.Indicador.IsEmptyUseNull() ?? "A"; // Analítica
            // A missing account, or a null Nivel, gives level 0.
            registro0500.NIVEL = contaContabil?.Nivel ?? 0;
            registro0500.COD_CTA = codigoContabil;
            // The code itself doubles as the name when the account or its description is missing.
            registro0500.NOME_CTA = contaContabil?.Descricao.IsEmptyUseNull() ?? codigoContabil;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0500(registro0500);
        }

        public static void CriarRegistro0600(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, CentroCusto centroCusto)
        {
            // A null cost center writes nothing. This also covers calls that arrive from
            // CriarRegistro0305.
            if (centroCusto.IsNull())
                return;

            IRegistro0600 registro0600 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0600();
            // DT_ALT takes the cost center's inclusion date, not a change date.
            registro0600.DT_ALT = centroCusto.DataInclusao;
            registro0600.COD_CCUS = centroCusto.CodigoUnico;
            registro0600.CCUS = centroCusto.Descricao;
            spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0600(registro0600);
        }

        /// <summary>
        /// Compares two objects property by property through their string forms. It returns null
        /// when the runtime types differ, otherwise a list that can be empty. Null and empty values
        /// count as equal, because a null value becomes an empty string. Example: Descricao "A" in
        /// the old object and "B" in the new one gives one entry with ValorAntigo "A" and ValorNovo
        /// "B".
        /// </summary>
        private static IEnumerable<PropriedadeAlterada> ProofreaderAltercaoEntreObjetos(object novoObjeto, object antigoObjeto)
        {
            Type novoType = novoObjeto.GetType();
            Type velhoType = antigoObjeto.GetType();
            // Objects of different runtime types cannot be compared by property, so null is
            // returned instead of a list.
            if (novoType != velhoType)
                return null;

            List<PropriedadeAlterada> variosItens = new List<PropriedadeAlterada>();
            foreach (var propriedade in novoType.RetornarPropriedadesVisiveis().Select(x => new
            {
                Propriedade = x,
                ValorAntigo = x.GetValue(antigoObjeto)?.ToString() ?? string.Empty,
                ValorNovo = x.GetValue(novoObjeto)?.ToString() ?? string.Empty
            }).Where(x => x.ValorAntigo != x.ValorNovo))
            {
                PropriedadeAlterada propriedadeAlterada = new PropriedadeAlterada();
                propriedadeAlterada.Propriedade = propriedade.Propriedade;
                propriedadeAlterada.ValorAntigo = propriedade.ValorAntigo;
                propriedadeAlterada.ValorNovo = propriedade.ValorNovo;

                variosItens.Add(propriedadeAlterada);
            }

            return variosItens;
        }
    }
}
