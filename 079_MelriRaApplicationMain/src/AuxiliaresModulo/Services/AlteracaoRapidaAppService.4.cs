/*
 * Applies one bulk "quick change" to many records, in two parts: product/service company entries
 * edited in memory, and receivable installments updated in the store. Each private Atualizar
 * method reads the new value by casting CampoAlterar to the expected field subtype, applies it to
 * each item and returns the changed items. Most are iterators, so nothing changes until the caller
 * enumerates the result; AtualizarNcmNbs and AtualizarCest build a list at once instead. Methods
 * that filter with OfType return only products or only services, dropping the other kind.
 * ExecutarAlteracaoRecebimentos turns the filter field into a specification, then updates one
 * installment column through the write repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService, IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        /// <summary>
        /// Sets the printer reference on every item, products and services alike. Because this is
        /// an iterator, the change happens only while the result is enumerated, and enumerating it
        /// twice applies it twice.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarAmbienteProducao(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // CampoAlterar must be a CampoAlteracaoRapidaReferencia; any other subtype makes the
            // as cast yield null, and reading Referencia then throws NullReferenceException on the
            // first enumeration.
            var campoAmbienteProducao = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;

            foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
            {
                produtoServicoEmpresa.SetarImpressoraReferencia(campoAmbienteProducao.Referencia);

                yield return produtoServicoEmpresa;
            }
        }

        /// <summary>
        /// Returns the underlying ProdutoServico objects rather than the company entries, so the
        /// caller receives a different element type than it passed in.
        /// </summary>
        private IEnumerable<ProdutoServico> AtualizarUnidadeMedida(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoReferencia = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;
            // The lookup runs once per enumeration, on the first MoveNext, and the same unit
            // instance is then assigned to every item.
            var unidadeMedida = _unidadeMedidaRepositoryRead.GetById(campoReferencia.Referencia);
            // Projects each company entry onto its shared ProdutoServico, so the unit of measure
            // is changed on the product or service itself.
            var produtosServicos = produtosServicosEmpresa.Select(x => x.ProdutoServico);

            foreach (var produtoServico in produtosServicos)
            {
                produtoServico.AtualizarUnidadeMedida(unidadeMedida);

                yield return produtoServico;
            }
        }

        /// <summary>
        /// Mirrors AtualizarUnidadeMedida but sets the taxable unit, resolving the same Referencia
        /// id through the same repository.
        /// </summary>
        private IEnumerable<ProdutoServico> AtualizarUnidadeMedidaTributavel(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoReferencia = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;
            var unidadeMedidaTributavel = _unidadeMedidaRepositoryRead.GetById(campoReferencia.Referencia);
            var produtosServicos = produtosServicosEmpresa.Select(x => x.ProdutoServico);

            foreach (var produtoServico in produtosServicos)
            {
                produtoServico.AtualizarUnidadeMedidaTributavel(unidadeMedidaTributavel);

                yield return produtoServico;
            }
        }

        /// <summary>
        /// Unlike the iterator methods, this one runs eagerly: every entry is updated before the
        /// method returns.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarNcmNbs(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa, Pessoa emitente)
        {
            var alteracaoRapidaTexto = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;
            // The emitter's state code from its main national address is passed to the NCM/NBS
            // lookup, so the result depends on the emitter as well as on the typed code.
            String ufEmitente = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge;

            // A single lookup serves all items; every entry receives the same ncmNbs instance.
            var ncmNbs = _ncmnbsService.ObterPorCodigo(alteracaoRapidaTexto.Informacao, ufEmitente);

            // Select is used for its side effect, and the list conversion forces it to run now
            // instead of when the caller enumerates.
            return produtosServicosEmpresa.Select(produtoServicoEmpresa =>
            {
                produtoServicoEmpresa.SetarNcmNbs(ncmNbs);
                return produtoServicoEmpresa;
            }).ToListEmptyWhenNull();
        }

        private IEnumerable<ProdutoServicoEmpresa> AtualizarCest(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoCest = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;

            // Only ProdutoEmpresa items are touched and returned; services are left out of the
            // result entirely.
            return produtosServicosEmpresa.OfType<ProdutoEmpresa>()
                .Select(produtoEmpresa =>
                {
                    // The typed text goes through IsEmptyUseNull before it is stored as the
                    // substitution specifier code.
                    produtoEmpresa.AtualizarCodigoEspecificadorSubstituicaoTributaria(campoCest.Informacao.IsEmptyUseNull());
                    return produtoEmpresa;
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Product-only, lazy counterpart of AtualizarCest for the state fiscal benefit code;
        /// services are skipped.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarCodigoBeneficioFiscalUf(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoCodigoBeneficioFiscalUf = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;
            var produtosEmpresa = produtosServicosEmpresa.OfType<ProdutoEmpresa>();

            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.AtualizarCodigoBeneficioFiscalUf(campoCodigoBeneficioFiscalUf.Informacao.IsEmptyUseNull());

                yield return produtoEmpresa;
            }
        }
        /// <summary>
        /// Reads the boolean Valor and sets it on products only; the change happens as the result
        /// is enumerated.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarSistematicaAtacadista(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var sistematicaAtacadista = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaBoolean;
            var produtosEmpresa = produtosServicosEmpresa.OfType<ProdutoEmpresa>();

            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.AtualizarSistematicaAtacadista(sistematicaAtacadista.Valor);

                yield return produtoEmpresa;
            }
        }
        /// <summary>
        /// Same product-only iterator pattern, applying the presumed benefit code after
        /// IsEmptyUseNull.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarCodigoBeneficioPresumido(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoCodigoBeneficioPresumido = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;
            var produtosEmpresa = produtosServicosEmpresa.OfType<ProdutoEmpresa>();

            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.AtualizarCodigoBeneficioPresumido(campoCodigoBeneficioPresumido.Informacao.IsEmptyUseNull());

                yield return produtoEmpresa;
            }
        }

        /// <summary>
        /// Service-only: OfType keeps ServicoEmpresa items, so products are neither changed nor
        /// returned.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarCodigoTributacaoMunicipio(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoCodigoTributacaoMunicipio = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;
            var servicosEmpresa = produtosServicosEmpresa.OfType<ServicoEmpresa>();

            foreach (var servicoEmpresa in servicosEmpresa)
            {
                servicoEmpresa.AtualizarCodigoTributacaoMunicipio(campoCodigoTributacaoMunicipio.Informacao.IsEmptyUseNull());

                yield return servicoEmpresa;
            }
        }

        /// <summary>
        /// Applies the decimal Valor as the presumed credit percentage to products only.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarPercentualCreditoPresumido(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var percentualPresumido = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal;
            var produtosEmpresa = produtosServicosEmpresa.OfType<ProdutoEmpresa>();

            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.AtualizarPercentualCreditoPresumido(percentualPresumido.Valor);

                yield return produtoEmpresa;
            }
        }

        /// <summary>
        /// Service-only; the integer Valor is turned into text with ToStringOrEmpty and set on the
        /// Servico behind each entry, while the ServicoEmpresa entry itself is what is yielded.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarDesdobro(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var codigoDesdobroNacional = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaInteiro;
            var servicosEmpresa = produtosServicosEmpresa.OfType<ServicoEmpresa>();

            foreach (var servicoEmpresa in servicosEmpresa)
            {
                servicoEmpresa.Servico.AtualizarDesdobroNacional(codigoDesdobroNacional.Valor.ToStringOrEmpty());

                yield return servicoEmpresa;
            }
        }
        /// <summary>
        /// Product-only; the additional information code passes through IsEmptyUseNull before it is
        /// set.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarCodigoInformacaoAdicional(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoCodigoInformacaoAdicional = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaTexto;
            var produtosEmpresa = produtosServicosEmpresa.OfType<ProdutoEmpresa>();

            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.AtualizarCodigoInformacaoAdicional(campoCodigoInformacaoAdicional.Informacao.IsEmptyUseNull());

                yield return produtoEmpresa;
            }
        }
        /// <summary>
        /// Applies to all entries without a type filter, setting the decimal Valor as the discount
        /// limit percentage.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> AtualizarPercentualLimiteDesconto(AlteracaoRapida alteracaoRapida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var campoPercentualLimiteDesconto = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaDecimal;

            foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
            {
                produtoServicoEmpresa.SetarPercentualLimiteDesconto(campoPercentualLimiteDesconto.Valor);

                yield return produtoServicoEmpresa;
            }
        }

        /// <summary>
        /// Returns the long produced by the repository's AtualizarCampo. The filter switch runs
        /// first, so an unsupported filter throws before the alteration field is even examined.
        /// </summary>
        public long ExecutarAlteracaoRecebimentos(IUsuarioIdentity usuarioIdentity, AlteracaoRapida alteracaoRapida)
        {
            // Assigned only in the supported filter case; every other filter throws, so the
            // specification is always set before the second switch uses it.
            ISpecification<ParcelaRecebimento> specification;

            switch (alteracaoRapida.CampoFiltro.Campo)
            {
                case OpcaoCampoAlteracaoRapida.Situacao:
                    {
                        // The filter field is read as a code/description field; its Codigo,
                        // together with the user's company id, selects the installments.
                        var campoFiltroCodigoDescricao = alteracaoRapida.CampoFiltro.To<CampoAlteracaoRapidaCodigoDescricao>();

                        specification = ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresaPorSituacao(usuarioIdentity.IdEmpresa, campoFiltroCodigoDescricao.Codigo);
                    }
                    break;
                default:
                    // Any filter field other than Situacao reaches this line; the message names
                    // the field and the change's origin by their descriptions.
                    throw new Exception(String.Format("Campo {0} não implementado para filtrar em {1}!", alteracaoRapida.CampoFiltro.Campo.RetornarDescricao(), alteracaoRapida.Origem.RetornarDescricao()));
            }

            // The second switch picks which installment column to overwrite and reads the new
            // value from the matching field subtype.
            switch (alteracaoRapida.CampoAlterar.Campo)
            {
                case OpcaoCampoAlteracaoRapida.Juros:
                    {
                        // The expression x => x.Juro names the column to write, and the
                        // specification limits which installments change.
                        return _parcelaRecebimentoRepositoryWrite.AtualizarCampo(specification, x => x.Juro, alteracaoRapida.CampoAlterar.To<CampoAlteracaoRapidaJuro>().Valor);
                    }
                case OpcaoCampoAlteracaoRapida.Multa:
                    {
                        // Same as the interest case, but writes the fine column from
                        // CampoAlteracaoRapidaMulta.Valor.
                        return _parcelaRecebimentoRepositoryWrite.AtualizarCampo(specification, x => x.Multa, alteracaoRapida.CampoAlterar.To<CampoAlteracaoRapidaMulta>().Valor);
                    }
                default:
                    // Only Juros and Multa can be changed here; every other field throws with its
                    // description and the origin.
                    throw new Exception(String.Format("Campo {0} não implementado para alteração em {1}!", alteracaoRapida.CampoAlterar.Campo.RetornarDescricao(), alteracaoRapida.Origem.RetornarDescricao()));
            }
        }
    }
}
