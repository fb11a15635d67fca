/*
 * Builds the lines of a rural producer digital cash book file. It loads the company named by the
 * caller's identity and the accountant named in the request, then assembles a parameter object
 * through a fluent builder from those two records and the period, situation and assessment fields
 * of the DTO. It hands the parameters and the identity to the domain generation service. The two
 * repository lookups run synchronously, and only the generation call is moved onto a task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services;

public class GeradorArquivoLivroCaixaDigitalProdutorRuralAppService(IPessoaRepositoryRead pessoaRepositoryRead, ILivroCaixaDigitalProdutorRuralService livroCaixaDigitalProdutorRural) : IGeradorArquivoLivroCaixaDigitalProdutorRuralAppService
{
    public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(
        GeradorArquivoLivroCaixaDigitalProdutorRuralDto parametrosDto,
        IUsuarioIdentity usuarioIdentity)
    {
        // ObjectId.Parse throws if IdEmpresa or ContabilistaReferencia is not a valid 24-hex-digit
        // id, so a malformed reference fails here before anything is built.
        var empresa = pessoaRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa));
        var contabilista = pessoaRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(parametrosDto.ContabilistaReferencia));

        // Every builder step copies one input, and Build is called last to turn the accumulated
        // values into the parameter object the generator takes.
        var parametros = ParametrosArquivoLivroCaixaDigitalProdutorRural.Criar()
            .ComDataInicial(parametrosDto.DataInicial)
            .ComDataFinal(parametrosDto.DataFinal)
            .ComIndicadorSituacaoInicioPeriodo(parametrosDto.IndicadorSituacaoInicioPeriodo)
            .ComIndicadorSituacaoEspecialOutrosEventos(parametrosDto.IndicadorSituacaoEspecialOutrosEventos)
            .ComDataSituacaoEspecialOutrosEventos(parametrosDto.DataSituacaoEspecial)
            .ComFormaApuracao(parametrosDto.FormaApuracao)
            .ComEmpresa(empresa)
            .ComContabilista(contabilista)
            .Build();

        // The generation runs through Task.Factory.StartNew on the default scheduler, and the
        // awaited result is the sequence of text lines for the file.
        return await Task.Factory.StartNew(() => livroCaixaDigitalProdutorRural.GerarLivroCaixaDigitalProdutorRural(parametros, usuarioIdentity));
    }
}
