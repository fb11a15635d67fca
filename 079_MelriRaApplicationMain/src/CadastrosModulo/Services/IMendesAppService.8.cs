/*
 * Looks up a product in the I-Mendes grade-sanitization API by barcode or I-Mendes code and turns
 * the matching group into tax data for a ProdutoServicoEmpresaDto. It loads the logged-in company
 * as an Emitente and builds a SaneamentoGrades request from that issuer's I-Mendes settings plus
 * fixed profile values. It posts the request, then picks one group from the raw response and one
 * from its projected DTO collection, and passes both to AtualizarTributacoes. Each call first
 * resets the shared field _cacheReferenciasIMendesSaneamentoGrade.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
using MelriRa.Infrastructure.Data.Core.Uow;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Validation.Exception;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Both codes are optional. When matching the response, the barcode is tried first and the
        /// I-Mendes code is the fallback. produtoServicoEmpresaDto is only handed on to
        /// AtualizarTributacoes.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades(IUsuarioIdentity usuarioIdentity,
            string codigoBarras = null, string codigoIMendes = null, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null)
        {
            // The company id from the identity is parsed into a reference, and the loaded person
            // is cast to Emitente, so the logged-in company is expected to be an issuer.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
            // No request can be built without the issuer's I-Mendes parameters, so the method
            // stops here before any API call.
            if (HelperObject.IsNull(emitente.IMendes))
            {
                throw new Exception("Parâmetros IMendes não informados. Verifique o cadastro do emitente.");
            }

            // Limpanto o cache das buscas já realizadas.
            _cacheReferenciasIMendesSaneamentoGrade = null;

            #region Criação dos parâmetros para o post

            //Adicionando a ufEmitente para o post
            var ufs = new List<Uf>() { Uf.Criar().ComUf(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla) };
            //Adicionando o parâmetro UFS no post 
            if (HelperObject.IsNotNull(emitente.IMendes.UFs) && emitente.IMendes.UFs.Any())
            {
                // The issuer's own UF is always the first entry and the configured UFs are
                // appended after it. For example, an issuer in SC with PR and RS configured sends
                // [SC, PR, RS]. Repeated UFs are not removed.
                ufs.AddRange(emitente.IMendes.UFs.Select(x => Uf.Criar().ComUf(x.Sigla)));
            }
            //Cnaes 
            var caracSci = new List<CnaeCaracTrib>() { CnaeCaracTrib.COMBUSTIVEL_LUBRIFICANTE };
            // COMBUSTIVEL_LUBRIFICANTE is always sent, and any characteristics configured for the
            // issuer are added after it.
            if (HelperObject.IsNotNull(emitente.IMendes.CaracteristicasTributarias) && emitente.IMendes.CaracteristicasTributarias.Any())
            {
                caracSci.AddRange(emitente.IMendes.CaracteristicasTributarias);
            }

	        // The Emit block uses ambiente 2 and falls back to "SC" when the main address has no
	        // national municipality. It uses the I-Mendes CNAE unless that is empty, in which case
	        // it uses the issuer's CNAE. The profile is fixed to CFOP 5102, resale, national
	        // origin and a recipient outside Simples Nacional.
	        var saneamentoGrades = SaneamentoGrades.Criar()
				.ComEmit(Emit.Criar()
					.ComAmbiente(2)
					.ComCnpj(emitente.Cnpj)
					.ComCrt(emitente.RetornarCrt())
					.ComRegimeTributario(emitente.IMendes.CodigoFaixa)
					.ComUf(emitente.Carteira.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.Sigla ?? "SC")
					.ComCnae(HelperString.IsNullOrEmpty(emitente.IMendes.Cnae) ? emitente.CNAE : emitente.IMendes.Cnae)
					.ComRegimeEspecial(emitente.IMendes.RegimeEspecial.RetornarDescricaoCurta())
					.ComSubstitutoTributario(emitente.IMendes.SubstitutoDoIcms)
				)
				.ComPerfil(Perfil.Criar()
					.ComUfs(ufs)
					.ComCfop(5102)
					.ComCaracteristicaTributaria(caracSci)
					.ComFinalidade(FinalidadeMercadoria.Revenda) //A priori será informado a finalidade como Revenda
					.ComDestinatarioNoSimplesNacional(false)
					.ComOrigem((int)OrigemMercadoria.Nacional)
					.ComSubstitutoTributario(emitente.IMendes.SubstitutoDoIcms)
					.ComProduzidaZonaFrancaManaus(ProduzidaZonaFrancaManaus.NaoProduzidaPelaEmpresa)
				)
				.ComProdutos(new List<Produto>() { Produto.Criar().ComCodigo(string.IsNullOrEmpty(codigoBarras) ? null : codigoBarras)
					.ComCodigoIMendes(HelperString.IsNullOrEmpty(codigoIMendes) ? null : codigoIMendes)
					.ComDescricao(null)
					.ComNcm(null) });

			#endregion

			#region Post na Api I-Mendes

			// ContinueWith with an async lambda produces a Task<Task<ProdutoServicoEmpresaDto>>.
			// This await therefore yields the inner task, which is awaited again at the end.
			var tarefaProduto = await _iMendesService.GetApi(usuarioIdentity.IdEmpresa).PostAsync(
                        IMendesPostSaneamentoGrades.Criar()
                        .ComSaneamentoGrades(saneamentoGrades), "application/json")
                       .ContinueWith<Task<ProdutoServicoEmpresaDto>>(async task =>
                       {
                           // The post's AggregateException is rethrown so a failed request reaches
                           // the caller through the inner task.
                           if (task.IsFaulted)
                           {
                               throw task.Exception;
                           }

                           // Consultando por código de barras e codigoIMendes de um determinado produto.
                           var saneamentoGradesGrupoDto = task.Result.grupos.ProjectedAsCollectionDto();

                           // The barcode is reduced to digits and left-padded with zeros to 14
                           // characters before the substring match on prodEan. For example,
                           // "7891234567" becomes "00007891234567".
                           var grupo = task.Result.grupos
                                      .FirstOrDefault(x => HelperObject.IsNotNull(x.prodEan) && x.prodEan.Contains(codigoBarras?.ApenasNumeros()
                                      ?.PreencherComCaractereEsquerda(14, '0')));

                           // Caso não tenha encontrado o Grupo pelo código de barras
                           // Busco pelo código IMendes
                           if (HelperObject.IsNull(grupo))
                           {

                               // Used only when no group's EAN matched the barcode.
                               grupo = task.Result.grupos
                                      .FirstOrDefault(x => x.prodCodImendes.Contains(codigoIMendes));
                           }

                           // The same barcode-then-code search is repeated on the projected DTOs,
                           // so the DTO is chosen by the same criteria as the raw group.
                           var saneamentoGradeGrupoDto = saneamentoGradesGrupoDto
                                      .FirstOrDefault(x => HelperObject.IsNotNull(x.prodEan) && x.prodEan.Contains(codigoBarras?.ApenasNumeros()
                                      ?.PreencherComCaractereEsquerda(14, '0')));

                           // Caso não tenha encontrado o Grupo pelo código de barras
                           // Busco pelo código IMendes
                           if (HelperObject.IsNull(saneamentoGradeGrupoDto))
                           {
                               saneamentoGradeGrupoDto = saneamentoGradesGrupoDto
                                      .FirstOrDefault(x => x.prodCodImendes.Contains(codigoIMendes));
                           }

                           // The raw group, its DTO and the issuer together determine the tax data
                           // that is returned.
                           return await AtualizarTributacoes(grupo, saneamentoGradeGrupoDto, emitente, usuarioIdentity, produtoServicoEmpresaDto);
                       });

            // Awaiting the inner task returns the DTO built by AtualizarTributacoes or propagates
            // its exception.
            return await tarefaProduto;

            #endregion
        }

    }
}
