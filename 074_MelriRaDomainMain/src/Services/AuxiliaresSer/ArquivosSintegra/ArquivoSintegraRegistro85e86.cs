/*
 * Builds the SINTEGRA type 85 and 86 export records for a declaration and adds them to the file's
 * Registro10. GerarRegistro85e86 fills one register 85 from the declaration, then passes it to
 * Copiar for every linked outgoing note. Copiar sets the note fields, adds the register and calls
 * GerarRegistro86. For indirect exports, that method builds a register 86 and fills it once per
 * note item.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public static class ArquivoSintegraRegistro85e86
    {
        /// <summary>
        /// Codes used by CodigoRelacionamento: 0 for one note (or none), 1 for several notes, 3 for
        /// a simplified export declaration.
        /// </summary>
        public const int RelacionamentoRegistroExportacaoNFRemessa = 0;
        public const int RelacionamentoRegistroExportacaoNFsRemessa = 1;
        public const int EspecificoDeclaracaoSimplificadaExportacao = 3;

		//<summary>
		//Cria os registros 85 e 86 que tem na declaração de exportação.
		//</summary>
        public static void GerarRegistro85e86(this DeclaracaoExportacao declaracaoExportacao, SintegraDefault sintegra)
        {
	        var registro85 = (IRegistro85) sintegra.Registro10.CriarRegistro85();
			
			registro85.DeclaracaoDeExportacao = declaracaoExportacao.Numero;
			registro85.DataDaDeclaracao = declaracaoExportacao.Data;
			// Only the Direta nature maps to direct export; any other nature type maps to
			// indirect, which is what later allows register 86 to be created.
			registro85.NaturezaDaExportacao = HelperObject.Is<Direta>(declaracaoExportacao.TipoNaturezaExportacao) ? TipoDeExportacao.ExportacaoDireta : TipoDeExportacao.ExportacaoIndireta;
			registro85.RegistroDeExportacao = declaracaoExportacao.NumeroRegistro;
			registro85.DataDoRegistro = declaracaoExportacao.DataRegistro;
			registro85.ConhecimentoDeEmbarque = declaracaoExportacao.NumeroConhecimentoEmbarque;
			registro85.DataDoConhecimento = declaracaoExportacao.DataConhecimentoEmbarque;
			registro85.TipoDeConhecimento = declaracaoExportacao.TipoConhecimentoEmbarque.Tipo;
			registro85.Pais = declaracaoExportacao.Pais.CodigoBacen;
			registro85.DataDaAverbacaoDaDeclaracaDeExportacao = declaracaoExportacao.DataAverbacao;
			// Computed once per declaration and later copied into every register 86 item line.
			registro85.CodigoRelacionamento = declaracaoExportacao.CodigoRelacionamento();

			// Every note runs Copiar in parallel on the same registro85 instance, so the order in
			// which notes are processed is not fixed.
			Parallel.ForEach(declaracaoExportacao.NotasFiscaisEletronicasSaidaExportacao, notaFiscal => { registro85.Copiar(notaFiscal, sintegra); });
		}

		//<summary>
		//Copia as informações da nota para o regitro85
		//</summary>
        private static void Copiar(this IRegistro85 registro85, NotaFiscalEletronicaSaidaExportacao nota,SintegraDefault sintegra)
        {
	        registro85.NotaFiscalDeExportacao = nota.Numero;
	        registro85.DataDaEmissao = nota.ObterDataEfetivacao();
	        registro85.Modelo = nota.Modelo.Modelo;
	        registro85.Serie = nota.Serie;

	        // Added only after the note fields are set and before its register 86 lines are built
	        // from those same fields.
	        sintegra.Registro10.AdicionarRegistro85(registro85);

	        registro85.GerarRegistro86(nota, sintegra);
        }

		//<summary>
		//Cria o registro86 da nota quando a exportação não for direta
		//</summary>
        private static void GerarRegistro86(this IRegistro85 registro85, NotaFiscalEletronicaSaidaExportacao nota, SintegraDefault sintegra)
        {
	        // Direct exports stop here, so they produce register 85 lines only.
	        if (registro85.NaturezaDaExportacao == TipoDeExportacao.ExportacaoDireta) return;

			var registro86 = (IRegistro86) sintegra.Registro10.CriarRegistro86();
	        registro86.RegistroDeExportacao = registro85.RegistroDeExportacao;
			registro86.DataDoRegistro = registro85.DataDoRegistro;
	        // Sender data comes from the file's Registro10, not from the note.
	        registro86.CnpjDoRemetente = sintegra.Registro10.Cgcmf;
	        registro86.InscricaoEstadualDoRemetente = sintegra.Registro10.InscricaoEstadual;
	        registro86.UnidadeDaFederacao = sintegra.Registro10.UnidadeDaFederacao;
	        // Note number, date, model and series are read back from registro85, so they match the
	        // register 85 just added.
	        registro86.NumeroDaNotaFiscal = registro85.NotaFiscalDeExportacao;
	        registro86.DataDeEmissao = registro85.DataDaEmissao;
	        registro86.Modelo = registro85.Modelo;
	        registro86.Serie = registro85.Serie;

	        // The note is cast to Movimentacao to reach its Itens; each item runs in parallel
	        // against the same registro86 instance.
	        Parallel.ForEach(((Movimentacao)nota).Itens, item => { registro86.Copiar(registro85, item, sintegra); });
        }
		//<summary>
		//Cria as informações dos itens referente ao registro85
		//</summary>
        private static void Copiar(this IRegistro86 registro86, IRegistro85 registro85, IItem item, SintegraDefault sintegra)
		{
			// The cast throws InvalidCastException if the item's product is not a
			// ProdutoServicoHistorico.
			registro86.CodigoDoProduto = ((ProdutoServicoHistorico)item.ProdutoServico).CodigoInterno;
			registro86.Quantidade = item.Quantidade;
			registro86.ValorUnitarioDoProduto = item.PrecoUnitario;
			registro86.ValorDoProduto = item.TotalBruto;
			registro86.Relacionamento = registro85.CodigoRelacionamento;

			sintegra.Registro10.AdicionarRegistro86(registro86);
		}
		//<summary>
		//Pega o valor 3 caso o tipo do documento da exportação for simplificado ou o valor que corresponde a quantidade de notas associadas a declação.
		//</summary>
		private static int CodigoRelacionamento(this DeclaracaoExportacao declaracaoExportacao)
		{
			// The simplified document check comes before the note count, so a simplified
			// declaration gets 3 even with several notes.
			if (declaracaoExportacao.TipoDocumentoExportacao is TipoDeclaracaoSimplificadaExportacao ) return EspecificoDeclaracaoSimplificadaExportacao;
			// For example, two linked notes give 1, while one note or an empty list gives 0.
			return declaracaoExportacao.NotasFiscaisEletronicasSaidaExportacao.Count() > 1 ? RelacionamentoRegistroExportacaoNFsRemessa : RelacionamentoRegistroExportacaoNFRemessa;
		}
	}
}
