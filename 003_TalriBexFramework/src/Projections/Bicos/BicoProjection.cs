/*
 * Converts nozzle data into domain Bico objects. MorfarCollection resolves existing nozzle models
 * by id from the InformacaoPadrao.Bicos cache. RetornaObjetoBico builds a new Bico from a
 * BicoConversao through the fluent BicoBuilder. Company, product and price table come from the
 * shared InformacaoPadrao state.
 */
using TalriBex.Framework.Models.Cadastros.Bicos;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using System;
using System.Collections.Generic;
using System.Linq;
using BicoModels = TalriBex.Framework.Models.Cadastros.Tanques.Objects.Bico;

namespace TalriBex.Framework.Projections.Bicos
{
    public static class BicoProjection
    {
        public static IEnumerable<Bico> MorfarCollection(this IEnumerable<BicoModels> bicos)
        {
            // ToList runs every lookup immediately. An id missing from the cache gives a null
            // element rather than an exception.
            return bicos.Select(Morfar).ToList();
        }

        private static Bico Morfar(BicoModels bico)
        {
            return InformacaoPadrao.Bicos[bico.Id].SingleOrDefault();
        }

        public static Bico RetornaObjetoBico(this BicoConversao bicoConversao)
        {
            try
            {
                // Product and price table use FirstOrDefault, so an unknown id passes null to the
                // builder instead of failing at this point.
                return FluentFactory<BicoBuilder>.Init()
                    .SetarAtivo(bicoConversao.Ativo)
                    .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                    .SetarNumero(bicoConversao.Numero)
                    .SetarBicoConcentrador(bicoConversao.BicoNoConcentrador)
                    .SetarPosicaoRetorno(bicoConversao.PosicaoRetorno)
                    .SetarProdutoEmpresa(InformacaoPadrao.ProdutosServicosEmpresa[bicoConversao.ProdutoServicoEmpresa.Id].FirstOrDefault())
                    .SetarTabelaPreco(InformacaoPadrao.TabelasPreco[bicoConversao.TabelaPreco.Id].FirstOrDefault())
                    .Criar();
            }
            catch (Exception ex)
            {
                // The source object is logged first. The new exception carries the original
                // message plus the nozzle id and passes on ex.InnerException.
                Errors.ErrorInfo.GerarLog(bicoConversao);
                throw new Exception($"{ex.Message} - Id Bico - {bicoConversao.Id}", ex.InnerException);
            }
        }
    }
}
