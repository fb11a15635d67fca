/*
 * Converts import declarations between the domain model and their DTOs, for single objects and for
 * collections. ProjectedAsDto copies the plain fields in an object initializer and then fills the
 * fields that only certain subtypes carry: the acquirer or orderer data from an intermediary typed
 * as ITipoIntermedioCnpjUf, and the AFRMM value from a Maritima transport. Morfar goes the other
 * way through fluent factories, building the transport and intermediary sub-objects from the DTO's
 * codes and converting the additions with AdicaoProjection. A null declaration becomes a
 * DeclaracaoImportacaoDtoNull, and that null-object DTO converts back to null.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class DeclaracaoImportacaoProjection
    {
        public static DeclaracaoImportacaoDto ProjectedAsDto(this DeclaracaoImportacao declaracaoImportacao)
        {
            // A null declaration yields the null-object DTO instead of null, so callers can still
            // read its members. Morfar turns this same type back into null.
            if(declaracaoImportacao.IsNull())
            {
                return new DeclaracaoImportacaoDtoNull();
            }

            var declaracao = new DeclaracaoImportacaoDto
            {
                Numero = declaracaoImportacao.Numero.ToStringEmptyWhenNull(),
                Adicoes = declaracaoImportacao.Adicoes.ProjectedAsCollectionDto(),
                Data = declaracaoImportacao.Data,
                DataDesembaraco = declaracaoImportacao.DataDesembaraco,
                LocalDesembaraco = declaracaoImportacao.LocalDesembaraco.ToStringEmptyWhenNull(),
                TipoIntermedio = declaracaoImportacao.TipoIntermedio.ProjectedAsDto(),
                TipoViaTransporte = declaracaoImportacao.TipoViaTransporte.ProjectedAsDto(),
                Uf = declaracaoImportacao.UF.ProjectedAsDto(),
                CodigoExportador = declaracaoImportacao.CodigoExportador.ToStringEmptyWhenNull()
            };

            declaracaoImportacao
                .TipoIntermedio
                .ToDo<ITipoIntermedioCnpjUf>(tipoIntermedio =>
                {
                    declaracao.CnpjAdquirenteEncomendante = tipoIntermedio.Cnpj;
                    declaracao.CpfAdquirenteEncomendante = tipoIntermedio.Cpf;
                    declaracao.UfAdquirenteEncomendante = tipoIntermedio.Uf.ProjectedAsDto();
                });

            declaracaoImportacao
                .TipoViaTransporte
                .ToDo<Maritima>(tipoTransporte =>
                {
                    declaracao.ValorAdicionalFreteMarinhaMercante = tipoTransporte.ValorAFRMM;
                });

            return declaracao;

        }

        public static DeclaracaoImportacao Morfar(this DeclaracaoImportacaoDto declaracaoImportacaoDto)
        {
            // This null-object check is the reverse of the null branch in ProjectedAsDto.
            if(declaracaoImportacaoDto.Is<DeclaracaoImportacaoDtoNull>())
            {
                return null;
            }

            // The transport and intermediary are each built by their own factory, keyed on the
            // DTO's Codigo. The AFRMM value and the acquirer CNPJ, CPF and UF are passed to those
            // factories whatever the code is, and the factory's Criar receives the code that
            // selects what is built.
            return FluentFactory<DeclaracaoImportacaoFactory>
                .Init()
                .SetarNumero(declaracaoImportacaoDto.Numero)
                .SetarData(declaracaoImportacaoDto.Data)
                .SetarLocalDesembaraco(declaracaoImportacaoDto.LocalDesembaraco)
                .SetarUF(declaracaoImportacaoDto.Uf.Morfar())
                .SetarDataDesembaraco(declaracaoImportacaoDto.DataDesembaraco)
                .SetarTipoViaTransporte(FluentFactory<TipoViaTransporteFactory>.Init()
                    .SetarValorAfrmm(declaracaoImportacaoDto.ValorAdicionalFreteMarinhaMercante)
                    .Criar(declaracaoImportacaoDto.TipoViaTransporte.Codigo)
                    )
                .SetarTipoIntermedio(FluentFactory<TipoIntermedioFactory>.Init()
                    .SetarCnpj(declaracaoImportacaoDto.CnpjAdquirenteEncomendante)
                    .SetarCpf(declaracaoImportacaoDto.CpfAdquirenteEncomendante)
                    .SetarUf(declaracaoImportacaoDto.UfAdquirenteEncomendante.Morfar())
                    .Criar(declaracaoImportacaoDto.TipoIntermedio.Codigo)
                    )
                .SetarCodigoExportador(declaracaoImportacaoDto.CodigoExportador)
                .AdicionarAdicoes(AdicaoProjection.MorfarCollection(declaracaoImportacaoDto.Adicoes).ToArray())
                .Criar();
        }

        public static System.Collections.Generic.IEnumerable<DeclaracaoImportacao> MorfarCollection(this System.Collections.Generic.IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacaoDto)
        {
            // Empty input returns null, not an empty sequence. ProjectedAsCollectionDto returns
            // Enumerable.Empty in the same case.
            if (!declaracoesImportacaoDto.Any())
            {
                return null;
            }

            // This is a runtime type test on the sequence object itself, not on its elements. A
            // sequence typed as IEnumerable<DeclaracaoImportacaoDtoNull> also yields null.
            if (!declaracoesImportacaoDto.Is<System.Collections.Generic.IEnumerable<DeclaracaoImportacaoDtoNull>>())
            {
                // Select is deferred, so Morfar runs again, building new domain objects, each time
                // the result is enumerated.
                return declaracoesImportacaoDto.Select(a => a.Morfar());
            }

            return null;
        }

        public static System.Collections.Generic.IEnumerable<DeclaracaoImportacaoDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<DeclaracaoImportacao> declaracoes)
        {
            // A null input is treated as an empty list. The projection is then materialized with
            // ToList, so each declaration is projected exactly once.
            var declaracoesValidas = declaracoes.ToListEmptyWhenNull();

            if(declaracoesValidas.Any())
            {
                var declaracoesDto = declaracoesValidas.Select(ProjectedAsDto).ToList();

                return declaracoesDto;
            }

            // Callers receive an empty sequence here, never null.
            return System.Linq.Enumerable.Empty<DeclaracaoImportacaoDto>();
        }
    }
}
