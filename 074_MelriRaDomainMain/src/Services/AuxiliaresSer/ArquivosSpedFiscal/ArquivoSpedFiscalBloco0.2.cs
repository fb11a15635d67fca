/*
 * Builds the SPED Fiscal block 0 participant (0150) and item (0200) records inside the
 * Registro0001 held by the spedFiscal factory. Every builder follows the same sequence: look up
 * any existing record by key, fill a new record, then remove the old one and add the new one, so a
 * repeated call replaces the entry instead of duplicating it. For participants, the fields that
 * differ from the previous record become 0175 change records dated with the document date. Item
 * builders share one filling routine, GerenciarInformacaoRegistro0200, and the 0210 variant also
 * creates 0200 records for each raw material of a produced item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
	public partial class ArquivoSpedFiscalBloco0
	{
		#region CriacaoRegistros

		#region CriacaoRegistro0150

		/// <summary>
		/// Writes one 0150 record for a bank account. The key is the account Id, and the name,
		/// address and CNPJ come from the object that SoVTXNYXbM.GetById returns. If a record with
		/// that key already exists, it is snapshotted and compared with the new one, and the
		/// differences become 0175 records on the new record before it replaces the old one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CriarRegistro0150(Conta conta, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, DateTime dataEmissaoDocumento = default(DateTime))
		{
			#region Inicializacao

			// Used here only to find an earlier 0150 for the same account; later steps use the
			// full path again.
			IRegistro0001 registro0001 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001;

			//String Buscar Registro0150
			IRegistro0150 registro0150 = registro0001.ObterRegistro0150(conta.Id.ToString());

			#endregion

			//Passo 1: Criar Registro e setar informacoes que nao envolvem dados anteriores
			var registro0150Novo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0150();

			// The account and the returned object share the same Id, so COD_PART and the lookup
			// agree.
			var agenciaBoleto = SoVTXNYXbM.GetById(conta.Id);
			// The country is taken through the national address's municipality, UF and country
			// first; if that yields null, the foreign address's country is used. If neither gives
			// a value, COD_PAIS falls back to 0 below.
			var codigoPais = agenciaBoleto.EnderecoBanco.To<EnderecoNacional>()?.Municipio?.Uf.Pais.CodigoBacen ?? agenciaBoleto.EnderecoBanco.To<EnderecoExterior>()?.Pais?.CodigoBacen;
			registro0150Novo.COD_PART = conta.Id.ToStringOrEmpty();
			registro0150Novo.NOME = agenciaBoleto.Banco?.Descricao;
			registro0150Novo.END = agenciaBoleto.EnderecoBanco?.Logradouro;
			registro0150Novo.COD_PAIS = codigoPais ?? 0;
			// COD_MUN is only filled for national addresses; for a foreign address it stays null.
			registro0150Novo.COD_MUN = agenciaBoleto.EnderecoBanco.To<EnderecoNacional>()?.Municipio?.CodigoIbge;
			registro0150Novo.NUM = agenciaBoleto.EnderecoBanco?.Numero;
			registro0150Novo.COMPL = agenciaBoleto.EnderecoBanco?.Complemento;
			registro0150Novo.BAIRRO = agenciaBoleto.EnderecoBanco?.Bairro;
			registro0150Novo.CNPJ = agenciaBoleto.CnpjBanco;
			// IE is always blank for these participants, so a previous non-blank IE will show up
			// as a changed field.
			registro0150Novo.IE = string.Empty;

			//Se nao Existe nenhum registro0150, jah chega aqui pronto :D
			if (registro0150.IsNotNull())
			{
				// The old record's values are copied into a fresh 0150 so the comparison works on
				// plain field values rather than on the stored instance, which is removed further
				// down.
				IRegistro0150 registroCopia = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0150();
				registroCopia.COD_PART = registro0150.COD_PART;
				registroCopia.NOME = registro0150.NOME;
				registroCopia.COD_MUN = registro0150.COD_MUN;
				registroCopia.COD_PAIS = registro0150.COD_PAIS;
				registroCopia.END = registro0150.END;
				registroCopia.NUM = registro0150.NUM;
				registroCopia.COMPL = registro0150.COMPL;
				registroCopia.BAIRRO = registro0150.BAIRRO;
				registroCopia.CPF = registro0150.CPF;
				registroCopia.CNPJ = registro0150.CNPJ;
				registroCopia.IE = registro0150.IE;
				registroCopia.SUFRAMA = registro0150.SUFRAMA;

				//Passo 2: Comparar propriedades (excecao: sobre os alterados) e criar registro0175
				var propriedadesAlteradas = CompararPropriedades(registro0150Novo, registroCopia);
				// Each changed property yields one 0175 that holds the field number and its
				// previous content; if nothing changed, no 0175 is created.
				foreach (PropriedadeAlterada propriedadeAlterada in propriedadesAlteradas)
				{
					IRegistro0175 registro0175 = registro0150Novo.CriarRegistro0175();
					// When the caller omits the date, DT_ALT is default(DateTime).
					registro0175.DT_ALT = dataEmissaoDocumento;
					registro0175.NR_CAMPO = propriedadeAlterada.NumeroDoCampo;
					registro0175.CONT_ANT = propriedadeAlterada.DadoAnterior;
					// Adds the 0175 or merges it with one already on the new record for the same
					// field.
					GerenciarComparacaoRegistrosCopia(registro0150Novo, registro0175);
					registro0150.Registro0175.ForEach(registroAntigo => registro0150Novo.Registro0175.Add(registroAntigo));
				}
				//Remove registro antigo
				
				spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0150(registro0150);
			}
			//Adiciona registro
			spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0150(registro0150Novo);
		}

		/// <summary>
		/// Keeps at most one 0175 per NR_CAMPO on the 0150. A new change is added if none exists
		/// for that field; otherwise it replaces the existing one only when its DT_ALT is strictly
		/// later. Example: existing dated the 10th, incoming dated the 5th, so the existing record
		/// is kept; on equal dates the existing one is also kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GerenciarComparacaoRegistrosCopia(object a, object b)
		{
			var registro0150 = (IRegistro0150)a;
			var registro0175 = (IRegistro0175)b;

			IRegistro0175 registroDestino = registro0150.Registro0175.FirstOrDefault(c => c.NR_CAMPO == registro0175.NR_CAMPO);
			if (registroDestino.IsNull())
			{
				registro0150.Registro0175.Add(registro0175);
				return;
			}
			if (registro0175.DT_ALT > registroDestino.DT_ALT)
			{
				registro0150.Registro0175.Remove(registroDestino);
				registro0150.Registro0175.Add(registro0175);
			}
		}

		#endregion

		#region CriacaoRegistro0200
		
		/// <summary>
		/// Item record for a movement line. Cancelled lines and profile C produce nothing. The item
		/// must also match a company product in BcGTjoYR8i, otherwise the method returns without
		/// writing 0200 or 0300.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CriarRegistro0200Movimentacao(IItemDocumentoFiscal item, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, CentroCusto centroCusto = null)
		{
			#region Inicializacao

			// Quando item cancelado, itens não são gerados em arquivo.
			if (item.Cancelado || parametros.PerfilSpedFiscal == PerfilSpedFiscal.C)
				return;
			var produtoServicoEmpresa = BcGTjoYR8i.FirstOrDefault(i => i.ProdutoServico.Id == item.ProdutoServico.Id);
			if (produtoServicoEmpresa == null)
				return;
			//Buscar registro0200
			IRegistro0200 registro0200 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0200(item.ProdutoServico.CodigoInterno.ToStringOrEmpty());
			#endregion

			//Etapa-1: Criar registro e salvar informacoes nulas
			var registro0200Novo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0200();
			// Passing the line item lets its own description be used as DESCR_ITEM instead of the
			// product description.
			GerenciarInformacaoRegistro0200(produtoServicoEmpresa, registro0200Novo, spedFiscal, parametros, item);

			#region Passo 3: Criar de Registro0300
			//Chamado de Registro0300
			//Caso Registro0300 Duplicado
			CriarRegistro0300(produtoServicoEmpresa, parametros, spedFiscal, centroCusto);
			//Caso Registro0300 Nao Duplicado
			item.ToDo<IItemEntradaProduto>(
				entradaProduto =>
				{
				}
			);
			#endregion
			//Caso encontre registro0200
			if (registro0200.IsNotNull())
				spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0200(registro0200);
			// Added after the old record for the same internal code was removed, so the file holds
			// one 0200 per code.
			spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0200(registro0200Novo);
		}

		/// <summary>
		/// Inventory variant: no cancellation or profile check and no 0300. The record is built
		/// from the inventory item's company product.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CriarRegistro0200Inventario(InventarioItem item, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
		{
			//Buscar registro0200
			IRegistro0200 registro0200 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0200(item.ProdutoEmpresa.ProdutoServico.CodigoInterno.ToStringOrEmpty());
			var registro0200Novo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0200();

			//Etapa-1: Criar registro e salvar informacoes nulas
			GerenciarInformacaoRegistro0200(item.ProdutoEmpresa, registro0200Novo, spedFiscal, parametros);

			//Caso encontre registro0200
			if (registro0200.IsNotNull())
				spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0200(registro0200);
			spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0200(registro0200Novo);
		}

		/// <summary>
		/// Plain item record with the same replace-by-code sequence.
		/// GerenciarInformacaoRegistro0200Com0210 also calls it once for each raw material.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CriarRegistro0200(IProdutoServicoEmpresa produtoServicoEmpresa, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
		{
			#region Inicializacao
			//Buscar registro0200
			IRegistro0200 registro0200 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0200(produtoServicoEmpresa.ProdutoServico.CodigoInterno);
			#endregion

			//Etapa-1: Criar registro e salvar informacoes nulas
			var registro0200Novo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0200();
			GerenciarInformacaoRegistro0200(produtoServicoEmpresa, registro0200Novo, spedFiscal, parametros);

			//Caso encontre registro0200
			if (registro0200.IsNotNull())
				spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0200(registro0200);
			spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0200(registro0200Novo);
		}

		/// <summary>
		/// Like CriarRegistro0200, but it also attaches 0210 composition records and creates 0200
		/// records for the components.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CriarRegistro0200Com0210(IProdutoServicoEmpresa produtoServicoEmpresa, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
		{
			#region Inicializacao
			//Buscar registro0200
			IRegistro0200 registro0200 = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.ObterRegistro0200(produtoServicoEmpresa.ProdutoServico.CodigoInterno);
			#endregion

			//Etapa-1: Criar registro e salvar informacoes nulas
			var registro0200Novo = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.CriarRegistro0200();
			GerenciarInformacaoRegistro0200(produtoServicoEmpresa, registro0200Novo, spedFiscal, parametros);
			// Must run after the base fill because it adds 0210 entries to the same new record.
			GerenciarInformacaoRegistro0200Com0210(produtoServicoEmpresa, registro0200Novo, parametros, spedFiscal);

			//Caso encontre registro0200
			if (registro0200.IsNotNull())
				spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.RemoverRegistro0200(registro0200);
			spedFiscal.Arquivo.Versao.Bloco0.Registro0000.Registro0001.AdicionarRegistro0200(registro0200Novo);
		}

		/// <summary>
		/// Only acts when the item is a ProdutoProduzidoEmpresa whose TipoItem code is 3 or 4; for
		/// anything else the 0200 gets no 0210.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GerenciarInformacaoRegistro0200Com0210(object a, object b, object c, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
		{
			var registro0200 = (IRegistro0200)b;
			var produtoProduzidoEmpresa = a as ProdutoProduzidoEmpresa;
			if (produtoProduzidoEmpresa.IsNull())
				return;
			if (produtoProduzidoEmpresa.ProdutoServico.TipoItem.Codigo != 3 && produtoProduzidoEmpresa.ProdutoServico.TipoItem.Codigo != 4)
				return;

			// The technical sheet comes from the matching entry in YuZTaHcseo.
			var produtoProduzido = YuZTaHcseo.FirstOrDefault(i => i.ProdutoServico.Id == produtoProduzidoEmpresa.ProdutoServico.Id);

			// Buscar Lista de 0210
			var registro0210List = produtoProduzido.FichaTecnica.EtapasProducao.SelectMany(i => i.MateriasPrimas)
				.GroupBy(i => i.ProdutoServico.Id)
				.Select(i => new Registro0210(i.Key, i.Sum(o => o.Quantidade), produtoProduzidoEmpresa.ProdutoServico.UnidadeMedida.Sigla))
				.ToListEmptyWhenNull();
			// Not grouped, so a material used in several stages is passed once per use; each call
			// replaces the record that ObterRegistro0200 returns for its code.
			foreach (var materiaPrima in produtoProduzido.FichaTecnica.EtapasProducao.SelectMany(i => i.MateriasPrimas).Select(i => i.ProdutoServicoEmpresa))
				CriarRegistro0200(materiaPrima, (ParametrosArquivoSpedFiscal)c, spedFiscal);
			registro0200.AdicionarRegistro0210(registro0210List);
		}

		/// <summary>
		/// Shared filler for 0200. Parameter a must be an IProdutoServicoEmpresa and is cast before
		/// the ProdutoServicoEmpresa check; if the check fails, none of the fields are set. Steps
		/// run in order: unit code, identification fields, complementary data, the substitution
		/// code for fuel only, then the remaining fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GerenciarInformacaoRegistro0200(object a, object b, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, object c, IItemDocumentoFiscal d = null)
		{
			#region Inicializacao
			var produtoServico = ((IProdutoServicoEmpresa)a).ProdutoServico;

			var produtoServicoEmpresa = a as ProdutoServicoEmpresa;
			if (produtoServicoEmpresa.IsNull())
				return;
			#endregion

			#region Passo 1: Informacoes que nao envolvem dados anteriores
			// Handles the commercial unit code of the product's unit measure against the file.
			GerenciarCodigoUnidadeComercial(produtoServico.UnidadeMedida, spedFiscal);
			GerenciarNumeroIdentificadorProdutoServico(b, produtoServicoEmpresa, d);
			GerenciarInformacaoRegistro0200Complementar(a, b, c);
			#endregion

			if (produtoServico.Is<Combustivel>())
			{
				GerenciarCodigoEspecificadorSubstituicaoTributaria(a, b);
			}
			GerenciarInformacaoRegistro0200Internal(a, b, c);
		}

		#region Metodos Auxiliares

		/// <summary>
		/// Fills the identifying fields of 0200. DESCR_ITEM prefers the document line's description
		/// when one is given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void GerenciarNumeroIdentificadorProdutoServico(object a, object b, IItemDocumentoFiscal c = null)
		{
			var registro0200 = (IRegistro0200)a;
			var produtoServicoEmpresa = (ProdutoServicoEmpresa)b;
			var produtoServico = produtoServicoEmpresa.ProdutoServico;
			// Non-null only for products, so barcode, ICMS rate and CEST are set only for them.
			var produtoEmpresa = b as ProdutoEmpresa;

			registro0200.DESCR_ITEM = c.IsNotNull() ? c.Descricao : produtoServico.Descricao;
			registro0200.COD_NCM = produtoServico.Ncm.Codigo;
			registro0200.UNID_INV = produtoServico.UnidadeMedida.Sigla;
			registro0200.COD_ITEM = produtoServicoEmpresa.Id.ToStringOrEmpty();
			// Falls back to 0 when the product has no item type.
			registro0200.TIPO_ITEM = produtoServico.TipoItem?.Codigo ?? 0;
			registro0200.COD_GEN = produtoServico.Ncm?.CodigoGenero;

			if (produtoEmpresa.IsNotNull())
			{
				// Remains 0 unless the state taxation's percentage is an IPercentualTributado.
				decimal aliquotaIcms = default(decimal);
				// If the product's state taxation is not found in a6QTHTr9V3, the method returns
				// here, which also skips the Servico description override at the end.
				var tributacaoEstadual = a6QTHTr9V3.FirstOrDefault(i => i.Id == produtoEmpresa.TributacaoEstadual?.Id);
				if (tributacaoEstadual.IsNull())
					return;
				tributacaoEstadual.Percentual.ToDo<IPercentualTributado>(percentualTributado => aliquotaIcms = percentualTributado.Aliquota);
				registro0200.COD_BARRA = produtoEmpresa.CodigoBarras;
				registro0200.ALIQ_ICMS = aliquotaIcms;
				registro0200.CEST = produtoEmpresa.ProdutoServico.To<Produto>().Cest;
			}
			// For a Servico, its own description overwrites DESCR_ITEM, including one taken from
			// the document line.
			produtoServico.ToDo<Servico>(servico => registro0200.DESCR_ITEM = servico.Descricao);
		}

		#endregion

		#endregion

		#endregion
	}
}
