using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ManifestoEletronicoDocumentoFiscalProjection
    {
        public static ManifestoEletronicoDocumentoFiscalDto ProjectedAsDto(
            this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // When IsNull holds, the null-object DTO is used. Otherwise the object initializer
            // sets the manifest-level fields and the result goes through the two-argument
            // ProjectedAsDto overload. That overload's return is cast back with as, so dto has the
            // concrete DTO type the modal assignments below need.
            var dto = mdfe.IsNull()
                ? new ManifestoEletronicoDocumentoFiscalDtoNull()
                : mdfe.ProjectedAsDto(new ManifestoEletronicoDocumentoFiscalDto
                {
                    TipoEmitente = mdfe.TipoEmitente,
                    TipoTransportador = mdfe.TipoTransportador,
                    Numero = mdfe.Numero,
                    UFInicial = mdfe.UfInicial.ProjectedAsDto(),
                    UFFinal = mdfe.UfFinal.ProjectedAsDto(),
                    DataHoraEmissao = mdfe.DataHoraEmissao,
                    DataHoraInicioViagem = mdfe.DataHoraInicioViagem,

                    ValorCarga = mdfe.ValorCarga,
                    UnidadePesoBruto = mdfe.UnidadePesoBruto.ToStringEmptyWhenNull(),
                    
                    TotalPesoBruto = mdfe.TotalPesoBruto,
                    LacresMDFe = mdfe.LacresMdfe.ToListEmptyWhenNull(),

                    MunicipiosCarregamento = mdfe.MunicipiosCarregamento.ProjectedAsCollectionDto(),
                    Percursos = mdfe.Percursos.ProjectedAsCollectionDto(),
                    MunicipiosDescarregamento = mdfe.Descarregamentos.ProjectedAsCollectionDto(),
                    Seguros = mdfe.Seguros.ProjectedAsCollectionDto(),

                    InformacoesAdicionais = mdfe.InformacoesAdicionais.ToStringEmptyWhenNull(),
                    InformacoesComplementares = mdfe.InformacoesComplementares.ToStringEmptyWhenNull(),

                    DocumentosAutorizadosObterXml = mdfe.DocumentosAutorizadosObterXml.ToListEmptyWhenNull(),
                    DocumentosReferenciados = mdfe.DocumentosReferenciados.ToListEmptyWhenNull(),
                    
                    Situacao = mdfe.Situacao.ProjectedAsDto(),
                    SituacoesDisponiveis = mdfe.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                    Historicos = mdfe.Historicos.ProjectAsCollectionDto(),
                    ChaveAcesso = mdfe.ChaveAcesso.ToStringEmptyWhenNull(),

                    ProdutoPredominante = mdfe.ProdutoPredominante.ProjectedAsDto(),

                    Pagamentos = mdfe.PagamentosFrete.ProjectedAsCollectionDto()

                }
                ) as ManifestoEletronicoDocumentoFiscalDto;

            // The lambda gets the modal as rodoviario and writes road-specific fields onto the dto
            // built above, so it has to run after that dto exists.
            mdfe.Modal.ToDo(rodoviario =>
            {
                // Contratantes from ContratantesNT2020001 are projected first, so they come before
                // the plain entries appended below. The list is materialized here so that AddRange
                // can extend it.
                var contratantes = ContratanteProjection.ProjectedAsCollectionDto(rodoviario.ContratantesNT2020001).ToListEmptyWhenNull();

                // Each plain Contratantes entry becomes a DTO with only Documento set. For
                // example, two NT2020001 contratantes and one plain entry give a three-item list
                // with the plain one last.
                if (rodoviario.Contratantes != null && rodoviario.Contratantes.Any())
                    contratantes.AddRange(rodoviario.Contratantes.Select(contratante => new ContratanteDto
                    {
                        Documento = contratante.ToStringEmptyWhenNull()
                    }));

                dto.Rntrc = rodoviario.Rntrc.ToStringEmptyWhenNull();
                dto.ContasFrete = rodoviario.ContasFrete.ProjectedAsCollection();
                dto.ValesPedagio = rodoviario.ValesPedagio.ProjectedAsCollectionDto();
                dto.CategoriaCombinacaoVeicular = rodoviario.CategoriaCombinacaoVeicular;
                dto.Contratantes = contratantes;

                // The vehicle, its owner and its drivers all come from rodoviario.Veiculo, the
                // wrapper that Morfar rebuilds through VeiculoFactory.
                dto.Veiculo = rodoviario.Veiculo.Veiculo.ProjectedAsDto();
                dto.ProprietarioVeiculo = rodoviario.Veiculo.Proprietario.ProjectedAsDto();
                dto.Condutores = rodoviario.Veiculo.Condutores.ProjectedAsCollectionDto();

                // Reboques and Lacres here belong to the road modal and are separate from the
                // manifest-level LacresMDFe set above.
                dto.Reboques = rodoviario.Reboques.ProjectedAsCollectionDto();
                dto.Lacres = rodoviario.Lacres.ToListEmptyWhenNull();
                
                dto.TipoOperacao = rodoviario.TipoOperacao;
                dto.DataFimViagem = rodoviario.DataFimViagem;

                dto.DestinatarioDocumento = rodoviario.DestinatarioDocumento.ToStringEmptyWhenNull();
                dto.NumeroEixosVeiculoTracao = rodoviario.NumeroEixosVeiculoTracao;
                dto.NumeroEixosReboque = rodoviario.NumeroEixosReboque;
                dto.DistanciaPercorridaKm = rodoviario.DistanciaPercorridaKm;
                dto.IndicadorOperacaoTransporteAltoDesempenho = rodoviario.IndicadorOperacaoTransporteAltoDesempenho;
                dto.RetornoVazio = rodoviario.RetornoVazio;
                dto.ComposicaoVeicular = rodoviario.ComposicaoVeicular;
            });

            // The same dto instance is returned whether or not the modal lambda ran.
            return dto;
        }

        public static IEnumerable<ManifestoEletronicoDocumentoFiscalDto> ProjectedAsCollectionDto(
            this IEnumerable<ManifestoEletronicoDocumentoFiscal> mdfes)
        {
            // Materializing first means the Any check does not enumerate the source a second time.
            var manifestos = mdfes.ToListEmptyWhenNull();

            // When the list has no items, the result is an empty sequence typed as the null DTO,
            // which IEnumerable covariance lets stand in for the base DTO type.
            if (!manifestos.Any())
                return Enumerable.Empty<ManifestoEletronicoDocumentoFiscalDtoNull>();

            // Select is deferred, so each DTO is projected when the result is enumerated, and
            // again on every re-enumeration.
            return manifestos.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Reverses ProjectedAsDto by feeding each field the DTO carries to the manifest factory,
        /// whose final Criar builds the aggregate.
        /// </summary>
        public static ManifestoEletronicoDocumentoFiscal Morfar(
            this ManifestoEletronicoDocumentoFiscalDto dto, ObjectId empresaReferencia, string nomeUsuario)
        {
            // A null-object DTO turns back into a null aggregate. Otherwise identity fields (Id,
            // Versao, user name, company reference) are set before the document fields.
            // dto.Sequencia is dereferenced for both Serie and the sequence reference, so it must
            // be present. The modal is always rebuilt as Rodoviario, and VeiculoFactory is told
            // the vehicle is a traction vehicle, with its result cast to VeiculoTracao using as.
            // Contratantes from either source list all go back through one ComContratantes call.
            return dto.Is<ManifestoEletronicoDocumentoFiscalDtoNull>()
                ? null
                : FluentFactory<ManifestoEletronicoDocumentoFiscalFactory>.Init()
                    .SetarId(dto.Id)
                    .SetarVersao(dto.Versao)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarEmpresareferencia(empresaReferencia)

                    .SetarTipoEmitente(dto.TipoEmitente)
                    .SetarTipoTransportador(dto.TipoTransportador)
                    .SetarNumero(dto.Numero)
                    .SetarSerie(dto.Sequencia.Serie)
                    .SetarSequenciamovimentacaoreferencia(HelperObjectId.TryParseReferencia(dto.Sequencia.Id))
                    .SetarUfInicial(dto.UFInicial.Morfar())
                    .SetarUfFinal(dto.UFFinal.Morfar())
                    .SetarDataHoraEmissao(dto.DataHoraEmissao)
                    .SetarDataHoraInicioViagem(dto.DataHoraInicioViagem)

                    .SetarValorCarga(dto.ValorCarga)
                    .SetarUnidadePesoBruto(dto.UnidadePesoBruto)
                    .SetarTotalPesoBruto(dto.TotalPesoBruto)
                    .AdicionarLacresMDFe(dto.LacresMDFe)

                    .AdicionarMunicipiosCarregamento(dto.MunicipiosCarregamento.MorfarCollection())
                    .AdicionarPercursos(dto.Percursos.MorfarCollection())
                    .SetarModal(Rodoviario.Criar()
                        .ComRntrc(dto.Rntrc)
                        .ComContasFrete(dto.ContasFrete.MorfarCollection())
                        .ComValesPedagio(dto.ValesPedagio.MorfarCollection())
                        .ComContratantes(dto.Contratantes.MorfarCollection())
                        .ComVeiculo(FluentFactory<VeiculoFactory>.Init()
                            .SetarIsVeiculoTracao(true)
                            .SetarVeiculo(dto.Veiculo.Morfar())
                            .SetarProprietario(dto.ProprietarioVeiculo.Morfar())
                            .SetarCondutores(dto.Condutores.MorfarCollection()).Criar() as VeiculoTracao)

                        .ComReboques(dto.Reboques.MorfarCollection())
                        .ComLacres(dto.Lacres)

                        .ComCategoriaCombinacaoVeicular(dto.CategoriaCombinacaoVeicular)
                        .ComTipoOperacao(dto.TipoOperacao)
                        .ComDataFimViagem(dto.DataFimViagem)
                        .ComDestinatarioDocumento(dto.DestinatarioDocumento)
                        .ComNumeroEixosVeiculoTracao(dto.NumeroEixosVeiculoTracao)
                        .ComNumeroEixosReboque(dto.NumeroEixosReboque)
                        .ComDistanciaPercorridaKm(dto.DistanciaPercorridaKm)
                        .ComIndicadorOperacaoTransporteAltoDesempenho(dto.IndicadorOperacaoTransporteAltoDesempenho)
                        .ComRetornoVazio(dto.RetornoVazio)
                        .ComComposicaoVeicular(dto.ComposicaoVeicular))

                    .AdicionarDescarregamentos(dto.MunicipiosDescarregamento.MorfarCollection())
                    .AdicionarSeguros(dto.Seguros.MorfarCollection())

                    .SetarInformacoesadicionais(dto.InformacoesAdicionais)
                    .SetarInformacoesComplementares(dto.InformacoesComplementares)

                    .AdicionarDocumentosAutorizadosObterXml(dto.DocumentosAutorizadosObterXml)
                    .AdicionarDocumentosReferenciados(dto.DocumentosReferenciados)

                    .SetarProdutoPredominante(dto.ProdutoPredominante.Morfar())

                    .SetarPagamentos(dto.Pagamentos.MorfarCollection())
                    .Criar();
        }

        /// <summary>
        /// Each manifest becomes one report row, and the projection is deferred until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<ManifestoEletronicoDocumentoFiscalRelatorioDto> ProjectedAsCollectionManifestoEletronicoDocumentoFiscalRelatorioDto(this IEnumerable<ManifestoEletronicoDocumentoFiscal> mdfes)
        {
            return mdfes.ToListEmptyWhenNull()
                .Select(x => x
                .ProjectedAsConhecimentoTransporteEletronicoRelatorioDto());
        }

        /// <summary>
        /// Builds one report row, flattening vehicle, owner and driver data from the road modal
        /// into plain fields next to the manifest's own values.
        /// </summary>
        static ManifestoEletronicoDocumentoFiscalRelatorioDto ProjectedAsConhecimentoTransporteEletronicoRelatorioDto
            (this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // Every read of rodoviario below goes through ?., so a missing modal, vehicle or owner
            // leaves those fields null instead of throwing.
            var rodoviario = mdfe.ObterModalRodoviario();

            // Because ?. short-circuits the rest of the chain, a null rodoviario or Veiculo makes
            // Condutores null. Otherwise the drivers' names are gathered into an array and passed
            // to LinhasParaTexto, the same way DocumentosReferenciados is handled.
            var manifestoEletronicoDocumentoFiscalRelatorioDto = new ManifestoEletronicoDocumentoFiscalRelatorioDto
            {
                ValorCarga = mdfe.ValorCarga,
                TotalPesoBruto = mdfe.TotalPesoBruto,
                NomeProprietarioVeiculo = rodoviario?.Veiculo?.Proprietario?.Nome,
                PlacaVeiculo = rodoviario?.Veiculo?.Veiculo?.Placa,
                Condutores = rodoviario?.Veiculo?.Condutores.Select(x => x.Nome).ToArray().LinhasParaTexto(),
                DocumentosReferenciados = mdfe.DocumentosReferenciados.ToArray().LinhasParaTexto(),
                Situacao = mdfe.Situacao.Descricao,
                Numero = mdfe.Numero,
                Serie = mdfe.Serie,
                ChaveAcesso = mdfe.ChaveAcesso,
                DataHoraEmissao = mdfe.DataHoraEmissao,
            };

            return manifestoEletronicoDocumentoFiscalRelatorioDto;
        }
    }
}
