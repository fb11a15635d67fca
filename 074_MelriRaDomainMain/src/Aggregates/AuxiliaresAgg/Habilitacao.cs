/*
 * Loads the licence file "info.dat" as XML and turns its data into domain objects: the head
 * office, branches, credits, the system with its modules, and expiry checks. The constructor reads
 * the file once, keeps it for every member, and also publishes it through the static
 * DadosHabilitacao holder. Companies are looked up by CNPJ with punctuation stripped plus an exact
 * IE match, and the head office and branches share one builder. Validar rereads the same file as
 * text lines and checks its last-line signature over the remaining lines against an embedded
 * public key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.RegimesTributario;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
	[DoNotVirtualize]
	public class Habilitacao
	{
		private readonly IFileIoWrapper _fileIoWrapper;
		private readonly IAssinaturaWrapper _assinaturaWrapper;

		private readonly DadosArquivoHabilitacao _dadosArquivoHabilitacao;

		public Habilitacao(IFileIoWrapper fileIoWrapper, IAssinaturaWrapper assinaturaWrapper)
		{
			_fileIoWrapper = fileIoWrapper;

			_assinaturaWrapper = assinaturaWrapper;

			// Any read failure, including the null result below, is rethrown as one exception with
			// the original attached as the inner exception.
			try
			{
				_dadosArquivoHabilitacao = fileIoWrapper.ReadXml("info.dat", typeof(DadosArquivoHabilitacao)) as DadosArquivoHabilitacao;

				if (DadosArquivoHabilitacao == null)
				{
					throw new Exception("Não foi possível ler os dados do arquivo de habilitação.");
				}

				// Published to static shared state so code without this instance can read the same
				// data.
				DadosHabilitacao.DadosArquivoHabilitacao = DadosArquivoHabilitacao;
			}
			catch (Exception e)
			{
				throw new Exception("Arquivo de habilitação não encontrado ou incompatível com essa versão.", e);
			}
		}

		public DadosArquivoHabilitacao DadosArquivoHabilitacao
		{
			get { return _dadosArquivoHabilitacao; }
		}

		public string Serial
		{
			get { return DadosArquivoHabilitacao.Serial; }
		}

		public int NumeroCreditos
		{
			get { return DadosArquivoHabilitacao.NumeroCreditos.ToInt(); }
		}

		public DateTime DataLimite
		{
			get { return DadosArquivoHabilitacao.Matriz.DataLimite; }
		}

		public Matriz Matriz
		{
			get
			{
				// The shared builder is left unbuilt so the head office can be flagged before
				// Criar; each read builds a new object.
				var matriz = ObterInformacoesEmpresaMatriz(DadosArquivoHabilitacao.Matriz)
					.SetarMatriz(true)
					.Criar() as Matriz;

				return matriz;
			}
		}

		public IEnumerable<Filial> Filiais
		{
			get
			{
				// Each branch is rebuilt on every enumeration of this property.
				return DadosArquivoHabilitacao.Filiais.Select(filial => ObterInformacoesEmpresaFilial(filial)).ToListEmptyWhenNull();
			}
		}

		public IEnumerable<Emitente> Empresas
		{
			get
			{
				// The head office is always first, followed by the branches in file order.
				var empresas = new List<Emitente> { Matriz };

				empresas.AddRange(Filiais.ToListEmptyWhenNull());

				return empresas;
			}
		}

		public void ValidarDataLimite(string cpfCnpj, string ie)
		{
			// Throws when no company in the file matches both the CNPJ and the IE.
			ObterInfoEmpresaPorCpfCnpjIe(cpfCnpj, ie).ValidarDataLimite(InformacoesSistema.ObterReleaseSistema());
		}

		/// <summary>
		/// Método para obter a info empresa pelo cpfCnpj e a IE, recebidos como parametro.
		/// </summary>
		/// <param name="cpfCnpj">CNPJ da pessoa</param>
		/// <param name="ie">IE da pessoa</param>
		private InformacaoEmpresa ObterInfoEmpresaPorCpfCnpjIe(string cpfCnpj, string ie)
		{
			// The collection initializer appends the head office after all branches, so a branch
			// wins when both would match.
			var infoEmpresa = new List<InformacaoEmpresa>(DadosArquivoHabilitacao.Filiais.Select(f => f.Empresa)) { DadosArquivoHabilitacao.Matriz }
				.FirstOrDefault(x => x.Cnpj.RemoveCaracteresAlfanumerico().Equals(cpfCnpj.RemoveCaracteresAlfanumerico()) && x.InscricaoEstadual.Equals(ie));

			if (infoEmpresa == null) throw new Exception("Empresa não encontrada no arquivo de habilitação.");

			return infoEmpresa;
		}

		public int ObterNumeroCreditos(string cnpj, string ie)
		{
			// The head office matches on CNPJ alone, with no IE check, and gets the file-wide
			// credit count.
			if(DadosArquivoHabilitacao.Matriz.Cnpj.RemoveCaracteresAlfanumerico() == cnpj.RemoveCaracteresAlfanumerico())
			{
				return NumeroCreditos;
			}

			var filial = DadosArquivoHabilitacao.Filiais.FirstOrDefault(f => f.Empresa.Cnpj.RemoveCaracteresAlfanumerico() == cnpj.RemoveCaracteresAlfanumerico() && f.Empresa.InscricaoEstadual.Equals(ie));

			// An unknown CNPJ/IE pair yields zero credits rather than an error.
			if (filial == null) return 0;

			return filial.Creditos.ToInt();
		}

		public Sistema ObterSistemaPorCnpjEmpresa(string cnpj = null, string ie = null)
		{
			// Module codes come from the file level, so every company gets the same list, expanded
			// by the dependent modules.
			var modulosAdicionais = DadosArquivoHabilitacao.Modulos.Select(x => x.Codigo).ToListEmptyWhenNull();

			AdicionarModulosDependentes(modulosAdicionais);

			// With no CNPJ, the head office system is returned; with a CNPJ, it must match the
			// head office or a branch, or an exception is thrown.
			if (!string.IsNullOrEmpty(cnpj))
			{
				if (DadosArquivoHabilitacao.Matriz.Cnpj.RemoveCaracteresAlfanumerico() == cnpj.RemoveCaracteresAlfanumerico())
				{
					return FluentFactory<SistemaFactory>.Init()
						.SetarCodigo((int)DadosArquivoHabilitacao.Sistema)
						.SetarRamoAtividade(DadosArquivoHabilitacao.Matriz.RamoAtividade)
						.SetarModulosAdicionais(modulosAdicionais)
						.Criar();
				}

				var filial = DadosArquivoHabilitacao.Filiais.FirstOrDefault(f => f.Empresa.Cnpj.RemoveCaracteresAlfanumerico() == cnpj.RemoveCaracteresAlfanumerico() && f.Empresa.InscricaoEstadual.Equals(ie));
				if (filial != null)
				{
					return FluentFactory<SistemaFactory>.Init()
						.SetarCodigo((int)filial.Sistema)
						.SetarRamoAtividade(filial.Empresa.RamoAtividade)
						.SetarModulosAdicionais(modulosAdicionais)
						.Criar();
				}

				throw new Exception(String.Format("CNPJ: {0}\nIE: {1}\nNão encontrado no arquivo de habilitação", cnpj, ie));
			}

			return FluentFactory<SistemaFactory>.Init()
					.SetarCodigo((int)DadosArquivoHabilitacao.Sistema)
					.SetarRamoAtividade(DadosArquivoHabilitacao.Matriz.RamoAtividade)
					.SetarModulosAdicionais(modulosAdicionais)
					.Criar();

		}

		/// <summary>
		/// Mutates the given list in place and adds codes without checking for duplicates; for
		/// example, [84] becomes [84, 175], and [162] becomes [162, 163, 170].
		/// </summary>
		public void AdicionarModulosDependentes(IList<int> modulosAdicionais)
		{
			if (modulosAdicionais.Contains(162))
			{
				modulosAdicionais.Add(163);
				modulosAdicionais.Add(170);
			}

			if (modulosAdicionais.Contains(84))
			{
				modulosAdicionais.Add(175);
			}
		}

		public bool Validar()
		{
			var arquivo = _fileIoWrapper.ReadTxt("info.dat", System.Text.Encoding.UTF8);

			// Must run before the join below, because it removes the signature line from the list
			// so that only the signed content is verified.
			var assinatura = RemoverAssinatura(arquivo);

			var conteudo = arquivo.ToArray().LinhasParaTexto();

			return _assinaturaWrapper.ValidarAssinaturaComChavePublica("-----BEGIN PUBLIC KEY-----\r\nMIGdMA0GCSqGSIb3DQEBAQUAA4GLADCBhwKBgQCrNawRNV3kiJ5ivnEEFOyMIiUO\r\nv+he2GtjRY8p3m7UepNwNeslK8RCfkcozGmyWV/RouD10vOjq0kDOmOQs01yLLHE\r\n9rcGmAPB0YgzKjgLSYtk/S0Hb76mgyBNodbm6Jqs2YVC2pqSudyngP2hVjyU127X\r\n8x3SKwpbMxbDPS9wmwIBAw==\r\n-----END PUBLIC KEY-----\r\n", assinatura, conteudo);
		}

		public string ObterConteudoArquivo()
		{
			var arquivo = _fileIoWrapper.ReadTxt("info.dat", Encoding.UTF8);

			// A null read returns an empty string; otherwise the lines are joined with the
			// platform newline.
			return arquivo == null ? string.Empty : String.Join(Environment.NewLine, arquivo);
		}

		public string RemoverAssinatura(ICollection<string> arquivo)
		{
			// The signature is taken to be the last line; a blank or missing last line is returned
			// as is and nothing is removed.
			var assinatura = arquivo.LastOrDefault().ToStringOrEmpty();

			if (string.IsNullOrWhiteSpace(assinatura)) return assinatura;

			arquivo.Remove(assinatura);

			// Drops the first 4 and the last 3 characters; for example, a 20-character line keeps
			// the 13 characters at index 4 through 16. A line shorter than 7 characters makes
			// Substring throw.
			assinatura = assinatura.Substring(4, assinatura.Length - 7);
			assinatura = assinatura.Trim();

			return assinatura;
		}

		/// <summary>
		/// Returns the configured factory unbuilt, so the callers decide whether Criar produces a
		/// head office or a branch.
		/// </summary>
		private PessoaFactory ObterInformacoesEmpresaMatriz(InformacaoEmpresa info)
		{
			var modulosAdicionais = DadosArquivoHabilitacao.Modulos.Select(x => x.Codigo).ToListEmptyWhenNull();
			AdicionarModulosDependentes(modulosAdicionais);

			return FluentFactory<PessoaFactory>.Init()
				.SetarCNPJ(info.Cnpj)
				.SetarCPF(info.Cnpj)
				.SetarNome(info.RazaoSocial)
				.SetarNomeFantasia(info.RazaoSocial)
				.SetarRegistroMunicipal(info.RegistroMunicipal)
				.SetarSistema(ObterSistemaPorCnpjEmpresa(info.Cnpj, info.InscricaoEstadual).Codigo)
				.SetarModulosAdicionais(modulosAdicionais)
				.SetarHabilitadoMei(info.HabilitadoMEI)
				.SetarCarteira(FluentFactory<CarteiraFactory>.Init()
					.SetarIE(FluentFactory<IEFactory>.Init()
						.SetarNumero(string.IsNullOrWhiteSpace(info.InscricaoEstadual) ? "ISENTO" : info.InscricaoEstadual)
						.Criar())
					.SetarEnderecoPrincipal(FluentFactory<EnderecoFactory>.Init()
						.SetarLogradouro(info.Endereco.Logradouro)
						.SetarNumero(info.Endereco.Numero)
						.SetarCep(info.Endereco.Cep)
						.SetarComplemento(info.Endereco.Complemento)
						.SetarBairro(info.Endereco.Bairro)
						.SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(info.Endereco.CodigoIbgeMunicipio))
						.Criar())
					.SetarEmailPrincipal(FluentFactory<EnderecoEletronicoFactory>.Init()
						.SetarEndereco(info.Email)
						.Criar<Email>())
					.SetarTelefonePrincipal(FluentFactory<TelefoneFactory>.Init()
						.SetarNumero(info.Telefone)
						.Criar<TelefoneFixo>())
					.Criar())
				.SetarClassificacao(1)
				.SetarCNAE(info.Cnae)
				.SetarPontoDeVenda(FluentFactory<PontoDeVendaFactory>.Init()
						.SetarEcfs(info.Ecf.Select(x => FluentFactory<EcfFactory>.Init().SetarModelo(x.Modelo).SetarNumeroFabricacao(x.NumeroDeSerie).Criar()))
						.SetarSats(info.Sat.Select(x => FluentFactory<SatFactory>.Init().SetarMarca(x.Marca).SetarNumeroFabricacao(x.NumeroDeSerie).Criar()))
						.SetarAssinaturaAplicativoComercial(info.AssinaturaDoAplicativoComercial)
						.Criar())
				.SetarRamoDeAtividade(FluentFactory<RamoAtividadeFactory>.Init()
					.SetarRamoDeAtividade(info.RamoAtividade)
					.SetarTipoMesaContaCliente(info.TipoAtividadeRestaurante)
					.Criar())
				.SetarRegimeTributario(
					FluentFactory<RegimeTributarioFactory>.Init().Criar(DadosArquivoHabilitacao.IsMei ? SimplesNacionalMei.CodigoRegimeTributario : RegimeNormal.CodigoRegimeTributario));
				
		}

		private Filial ObterInformacoesEmpresaFilial(FilialXml filial)
		{
			// The branch uses the same builder without the head-office flag, and the "as" cast
			// yields null if Criar returns something other than a Filial.
			var infoEmpresaFilial = ObterInformacoesEmpresaMatriz(filial.Empresa)
				.Criar() as Filial;

			return infoEmpresaFilial;
		}
	}
}
