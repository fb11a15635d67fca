/*
 * Builds Bloco 0 records of an EFD Contribuições file from movements and account codes.
 * CriarRegistro0450 attaches a 0450 text record to a given 0140 record. CriarRegistro0500 adds a
 * 0500 record under the file's 0001 record, reading shared static state (mKFGoTxqcv, yxyGGNCuXk,
 * YxUGbtwVfs) declared in another part of the class, so that state must be set first.
 * CriarRegistro0990 delegates the Bloco 0 closing record to the file's own Bloco 0.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.TO.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MoreLinq;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
	public partial class ArquivoEfdContribuicaoBloco0
	{
        public ArquivoEfdContribuicaoBloco0()
        {
        }

        #region Métodos

        /// <summary>
        /// Adds no record, silently, unless the movement is a DocumentoFiscalEletronico with a
        /// non-empty ObservacaoInteresseFisco whose model is not exactly
        /// NotaFiscalConsumidorEletronica.
        /// </summary>
        public static void CriarRegistro0450(Movimentacao movimentacao, IRegistro0140 registro0140)
        {
	        var documentoFiscalEletronico = movimentacao as DocumentoFiscalEletronico;

	        if (HelperObject.IsNull(documentoFiscalEletronico))
	        {
		        return;
	        }

	        if (string.IsNullOrEmpty(documentoFiscalEletronico.ObservacaoInteresseFisco))
	        {
		        return;
	        }

	        if (HelperObject.IsExactlyObject<NotaFiscalConsumidorEletronica>(documentoFiscalEletronico.ModeloDocumentoFiscal))
	        {
		        return;
	        }

	        var observacaoInteresseFisco =
		        HelperString.RemoverCaracteresNaoImprimiveis(documentoFiscalEletronico.ObservacaoInteresseFisco.Trim());

	        // Duplicate check compares the trimmed, cleaned observation with the TXT of the 0450
	        // records already under this 0140, so one text yields at most one record there.
	        if (registro0140.Registro0450.Any(registro => registro.TXT == observacaoInteresseFisco))
	        {
		        return;
	        }

	        var registro0450 =
		        ( IRegistro0450 ) registro0140.CriarRegistro0450();

	        // The movement Id becomes COD_INF, so the code is tied to the first movement carrying
	        // that text.
	        registro0450.COD_INF = movimentacao.Id.ToString();

	        registro0450.TXT =
		        HelperString.RemoverCaracteresNaoImprimiveis(documentoFiscalEletronico.ObservacaoInteresseFisco);

	        registro0140.AdicionarRegistro0450(registro0450);
        }
        public static void CriarRegistro0500(string codigoContabil)
        {
	        if (string.IsNullOrEmpty(codigoContabil))
	        {
		        return;
	        }

	        // Under the cash regime (RegimeCaixa) no 0500 record is written.
	        if (mKFGoTxqcv.IndicadorIncidenciaTributaria
	            == IndicadorDeIncidenciaTributaria.RegimeCaixa)
	        {
		        return;
	        }

	        // Skips codes already present as COD_NAT_CC, keeping one 0500 per account code.
	        if (yxyGGNCuXk.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0500
	            .Any(registro0500 =>
	                registro0500.COD_NAT_CC == codigoContabil))
	        {
		        return;
	        }

	        var planoConta = YxUGbtwVfs
		        .FirstOrDefault(plano => plano.Codigo == codigoContabil);

	        // When no plan account has this Codigo, Registro0500Default is built from the bare
	        // code instead.
	        yxyGGNCuXk.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0500(
		        planoConta == null
			        ? new Registro0500Default(codigoContabil)
			        : planoConta.CriarRegistro0500()
	        );
        }
        public static void CriarRegistro0990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>>
	        efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.Bloco0.CriarRegistro0990();
        }

        #endregion
	}
}
