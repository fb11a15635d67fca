/*
 * Builds the scale self-service item list for a company from its configuration, and hands out
 * numbers from a movement sequence. Obter reads the company configuration and takes the configured
 * self-service entries, either all of them or only the one matching the fixed product reference.
 * It loads every main and substitute product those entries name in one repository query. It then
 * pairs each entry with its projected main and substitute DTOs. It throws when no entry matches or
 * when none of the loaded products is weighable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AlteracoesRapidasModulo.Services
{
    public class AutoatendimentoBalancaAppService : IAutoatendimentoBalancaAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        public AutoatendimentoBalancaAppService(IConfiguracaoRepositoryRead configuracaoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
        }

        public async Task<AutoatendimentoBalancaDto> Obter(string produtoFixoReferencia, string empresaReferencia)
        {
            var configuracao = _configuracaoRepositoryRead.Get(empresaReferencia);

            // A null or empty reference selects every configured entry; otherwise only entries
            // whose Id equals it are kept, so an unmatched reference leaves the list empty and
            // reaches the exception below.
            var listaProdutos = HelperString.IsNullOrEmpty(produtoFixoReferencia) ? configuracao.AutoatendimentoRestaurante.ListaProdutos.Valor.OfType<Infrastructure.Crosscutting.Model.Autoatendimentos.ProdutoAutoatendimento>().ToListEmptyWhenNull() : configuracao.AutoatendimentoRestaurante.ListaProdutos.Valor.OfType<Infrastructure.Crosscutting.Model.Autoatendimentos.ProdutoAutoatendimento>().Where(x => x.Id.Equals(produtoFixoReferencia)).ToListEmptyWhenNull();

            if (!listaProdutos.Any())
            {
                throw new Exception("Nenhum produto encontrado!\nVerifique as configurações do autoatendimento.");
            }

            var referenciasPrincipais = listaProdutos.Select(x => HelperObjectId.TryParseReferencia(x.Id));

            var referenciasSubstitutos = listaProdutos.Select(x => HelperObjectId.TryParseReferencia(x.IdProdutoSubstituto));

            // Union drops repeated references, so a product listed both as a main product and as a
            // substitute, or by several entries, is fetched once.
            var referenciasProdutos = referenciasPrincipais.Union(referenciasSubstitutos);

            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, referenciasProdutos).ToListEmptyWhenNull();

            var produtosDtos = ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtos).ToListEmptyWhenNull();

            // The test spans all loaded products, main and substitute alike, so one weighable
            // product among many is enough to pass.
            if (!produtosDtos.Any(x => x.ProdutoServico.Produto.Pesavel))
            {
                throw new Exception("Nenhum produto pesável encontrado!\nVerifique as configurações do autoatendimento.");
            }

            var autoatendimentoBalancaItens = new List<AutoatendimentoBalancaItemDto>();

            foreach (var listaItem in listaProdutos)
            {
                // Produto is null when the entry's Id is not among the loaded DTOs. An entry with
                // no substitute Id gets a ProdutoServicoEmpresaDtoNull object, but a substitute Id
                // that matches no loaded DTO gives null.
                autoatendimentoBalancaItens.Add(new AutoatendimentoBalancaItemDto
                {
                    Produto = produtosDtos.FirstOrDefault(x => x.Id.Equals(listaItem.Id)),
                    ProdutoSubstituto = string.IsNullOrEmpty(listaItem.IdProdutoSubstituto) ? new ProdutoServicoEmpresaDtoNull() : produtosDtos.FirstOrDefault(x => x.Id.Equals(listaItem.IdProdutoSubstituto))
                });
            }

            return await Task
                .Factory
                .StartNew(() => new AutoatendimentoBalancaDto
                {
                    Itens = autoatendimentoBalancaItens
                });
        }

        public long ObterProximaSequenciaComandaAutoatendimento(string sequenciaComandaAutoatendimentoReferencia)
        {
            // ObjectId.Parse throws a FormatException unless the reference is a valid 24-character
            // hex ObjectId, so a bad reference fails before the repository is called.
            return _sequenciaMovimentacaoRepositoryWrite.Proximo(MongoDB.Bson.ObjectId.Parse(sequenciaComandaAutoatendimentoReferencia));
        }
    }
}
