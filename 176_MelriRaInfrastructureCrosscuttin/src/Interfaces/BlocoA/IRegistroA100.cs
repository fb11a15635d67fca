using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
	/// <summary>
	/// Registro A100: Documento - Nota Fiscal de Serviço 
	/// </summary>
	public interface IRegistroA100 : IRegistro
	{
        /// <summary>
        /// 02 - IND_OPER C 1 - N Indicador do tipo de operação.
        /// </summary>
        IndicadorOperacaoDeServico IND_OPER { get; set; }

		/// <summary>
		/// 03 - IND_EMIT C 1 - N Indicador do emitente do título.
		/// </summary>
		EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

		/// <summary>
		/// 04 - COD_PART C – N Código do participante (campo 02 do Registro 0150): o emitente do título.
		/// </summary>
		string COD_PART { get; set; }

		/// <summary>
		/// 05 - COD_SIT N 02 - N Código da situação do documento fiscal, conforme a Tabela 4.1.2.
		/// </summary>
		SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>
        /// 06 - SER C - 04 - OS Série do documento fiscal.
        /// </summary>
        string SER { get; set; }

        /// <summary>
        /// 07 - SUB C - 03 - OS Subsérie do documento fiscal.
        /// </summary>
        string SUB { get; set; }
        
        /// <summary>
        /// 08 - NUM_DOC C - 1-20 - N Número do documento fiscal.
        /// </summary>
        string NUM_DOC { get; set; }

        /// <summary>
        /// 09 - CHV_NFSE C - 44 - OS Chave da Nota Fiscal de Serviço Eletrônica.
        /// </summary>
        string CHV_NFSE { get; set; }

		/// <summary>
		/// 10 - DT_DOC N 8 - N Data da emissão do documento fiscal Formato ddmmaaaa.
		/// </summary>
		DateTime DT_DOC { get; set; }

		/// <summary>
		/// 11 - DT_EXE_SERV N 8 - N Data da execução do serviço Formato ddmmaaaa.
		/// </summary>
		DateTime? DT_EXE_SERV { get; set; }
		
		/// <summary>
		/// 12 - VL_DOC N - - N Valor total do documento fiscal.
		/// </summary>
		decimal? VL_DOC { get; set; }

		/// <summary>
		/// 13 - IND_PGTO C 1 - N Tipo do Pagamento (Tabela 4.2.5).
		/// </summary>
		IndicadorFormaPagamento? IND_PGTO { get; set; }

		/// <summary>
		/// 14 - VL_DESC N - - N Valor total do desconto.
		/// </summary>
		decimal? VL_DESC { get; set; }

		/// <summary>
		/// 15 - VL_BC_PIS N - - OC Base de cálculo do PIS.
		/// </summary>
		decimal? VL_BC_PIS { get; set; }

		/// <summary>
		/// 16 - VL_PIS N - - OC Valor do PIS.
		/// </summary>
		decimal? VL_PIS { get; set; }

		/// <summary>
		/// 17 - VL_BC_COFINS N - - OC Base de cálculo do COFINS.
		/// </summary>
		decimal? VL_BC_COFINS { get; set; }

		/// <summary>
		/// 18 - VL_COFINS N - - OC Valor do COFINS.
		/// </summary>
		decimal? VL_COFINS { get; set; }

		/// <summary>
		/// 19 - VL_PIS_RET N - - OC Valor do PIS de fonte retido
		/// </summary>
		decimal? VL_PIS_RET { get; set; }

		/// <summary>
		/// 20 - VL_COFINS_RET N - - OC Valor do COFINS de fonte retido.
		/// </summary>
		decimal? VL_COFINS_RET { get; set; }

		/// <summary>
		/// 21 - VL_ISS N - - N Valor do ISS.
		/// </summary>
		decimal? VL_ISS { get; set; }

		/// <summary>
		/// Complementary information records of this invoice.
		/// </summary>
		List<IRegistroA110> RegistroA110 { get; set; }

		/// <summary>
		/// Returns a new complementary information record. Its signature does not say whether the
		/// record is also added to RegistroA110.
		/// </summary>
		IRegistroA110 CriarRegistroA110();

		/// <summary>
		/// Appends a complementary information record to RegistroA110.
		/// </summary>
		void AdicionarRegistroA110(IRegistroA110 registroA110);

		/// <summary>
		/// Item records of this invoice. Each item carries a NUM_ITEM value, which is its sequence
		/// number within the invoice.
		/// </summary>
		List<IRegistroA170> RegistroA170 { get; set; }

		/// <summary>
		/// Returns a new item record. Its signature does not say whether the record is also added
		/// to RegistroA170.
		/// </summary>
		IRegistroA170 CriarRegistroA170();

		/// <summary>
		/// Appends an item record to RegistroA170. This interface does not say how NUM_ITEM is
		/// assigned.
		/// </summary>
		void AdicionarRegistroA170(IRegistroA170 registroA170);
	}
}
