/*
 * Converts Farmácia Popular data in both directions between the application DTOs and the domain
 * aggregate. The Morfar methods build a FarmaciaPopular and its Medicamento items through fluent
 * factories. The ProjectedAsDto methods flatten the aggregate, its medicines and its Autorizacao
 * back into DTOs. ProjectAsMinisterioSaudeDto produces a summary per request. The collection
 * helpers treat a null source as empty, and their Select results are lazy, so each new enumeration
 * runs the per-item mapping again.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.FarmaciasPopulares
{
    public static class FarmaciaPopularProjection
    {
        /// <summary>
        /// Empresa and station come from the caller, not the DTO, and every other field comes from
        /// the DTO. A FarmaciaPopularDtoNull input gives a plain null here, while the reverse
        /// projection gives a FarmaciaPopularDtoNull object instead of null.
        /// </summary>
        public static FarmaciaPopular Morfar(this FarmaciaPopularDto farmaciaPopularDto, string empresaReferencia, string dnaEstacao)
        {
            if (farmaciaPopularDto.Is<FarmaciaPopularDtoNull>())
                return null;

            // The item list goes through MorfarCollection, so null or empty Itens add an empty
            // sequence of medicines rather than failing.
            FarmaciaPopular farmaciaPopular = FluentFactory<FarmaciaPopularFactory>.Init().SetarEmpresaReferencia(empresaReferencia)
                .SetarUsuarioReferencia(farmaciaPopularDto.UsuarioReferencia).SetarCodigo(farmaciaPopularDto.SolicitacaoCodigo)
                .SetarDataPrescricao(farmaciaPopularDto.DataPrescricao).SetarDnaEstacao(dnaEstacao)
                .SetarEmpresaCnpj(farmaciaPopularDto.EmpresaCnpj).SetarPacienteCpf(farmaciaPopularDto.PacienteCpf)
                .SetarPrescritorCrm(farmaciaPopularDto.PrescritorCrm).SetarPrescritorUf(farmaciaPopularDto.PrescritorUf)
                .SetarId(farmaciaPopularDto.Id).SetarVersao(farmaciaPopularDto.Versao)
                .AdicionarMedicamentos(MorfarCollection(farmaciaPopularDto.Itens)).Criar();

            return farmaciaPopular;
        }

        /// <summary>
        /// Only the fields a caller can supply are set: barcode, description, quantities, unit sale
        /// price and product reference. Subsidy values, authorised quantity and per-item
        /// authorisation are not read from the DTO.
        /// </summary>
        public static Medicamento Morfar(this ItemFarmaciaPopularDto itemFarmaciaPopularDto)
        {
            return FluentFactory<MedicamentoFactory>.Init().SetarCodigoBarras(itemFarmaciaPopularDto.CodigoBarra)
                .SetarDescricao(itemFarmaciaPopularDto.Descricao)
                .SetarQuantidadeDiariaPrescrita(itemFarmaciaPopularDto.QuantidadeDiariaPrescrita)
                .SetarQuantidadeSolicitada(itemFarmaciaPopularDto.QuantidadeSolicitada)
                .SetarQuantidadeInformada(itemFarmaciaPopularDto.QuantidadeInformada)
                .SetarValorUnitarioVendaApresentacao(itemFarmaciaPopularDto.ValorUnitarioVendaApresentacao)
                .SetarProdutoServicoEmpresaReferencia(itemFarmaciaPopularDto.ProdutoServicoEmpresaReferencia).Criar();
        }

        /// <summary>
        /// Null input gives Enumerable.Empty. Otherwise the list is materialised once, but the
        /// Select is deferred, so the factory runs each time the result is enumerated.
        /// </summary>
        public static IEnumerable<Medicamento> MorfarCollection(this IEnumerable<ItemFarmaciaPopularDto> itensFarmaciaPopularDto)
        {
            List<ItemFarmaciaPopularDto> itemList = itensFarmaciaPopularDto.ToListEmptyWhenNull();

            return !itemList.Any() ? Enumerable.Empty<Medicamento>() : itemList.Select(Morfar);
        }

        /// <summary>
        /// A null aggregate becomes a FarmaciaPopularDtoNull. Otherwise all Solicitacao fields are
        /// read without a null check, so Solicitacao must be set.
        /// </summary>
        public static FarmaciaPopularDto ProjectedAsDto(this FarmaciaPopular farmaciaPopular)
        {
            // After the initializer, the DTO is passed with the aggregate into another
            // ProjectedAsDto overload, and that result is cast back to FarmaciaPopularDto.
            return !farmaciaPopular.IsNull() ? (FarmaciaPopularDto)new FarmaciaPopularDto
            {
                DataPrescricao = farmaciaPopular.Solicitacao.DataPrescricao, PrescritorCrm = farmaciaPopular.Solicitacao.PrescritorCrm.ToStringEmptyWhenNull(),
                PrescritorUf = farmaciaPopular.Solicitacao.PrescritorUf.ToStringEmptyWhenNull(),
                EmpresaCnpj = farmaciaPopular.Solicitacao.EmpresaCnpj.ToStringEmptyWhenNull(), PacienteCpf = farmaciaPopular.Solicitacao.PacienteCpf.ToStringEmptyWhenNull(),
                SolicitacaoCodigo = farmaciaPopular.Solicitacao.Codigo.ToStringEmptyWhenNull(), Itens = farmaciaPopular.Medicamentos.ProjectedAsCollectionDto(),
                Autorizacao = farmaciaPopular.Autorizacao.ProjectedAsDto(), Situacao = farmaciaPopular.Situacao.ToStringEmptyWhenNull(), 
                CodigoSituacao = farmaciaPopular.CodigoSituacao.ToStringEmptyWhenNull(),
                UsuarioReferencia = farmaciaPopular.UsuarioReferencia.ToString()
            }.ProjectedAsDto(farmaciaPopular) : new FarmaciaPopularDtoNull();
        }

        /// <summary>
        /// Follows the same pattern as MorfarCollection. Null or empty input gives an empty
        /// sequence, and each aggregate maps lazily through ProjectedAsDto, so null elements become
        /// FarmaciaPopularDtoNull.
        /// </summary>
        public static IEnumerable<FarmaciaPopularDto> ProjectedAsCollectionDto(this IEnumerable<FarmaciaPopular> farmaciasPopulares)
        {
            List<FarmaciaPopular> list = farmaciasPopulares.ToListEmptyWhenNull();

            return !list.Any() ? Enumerable.Empty<FarmaciaPopularDto>() : list.Select(ProjectedAsDto);
        }

        public static IEnumerable<ItemFarmaciaPopularDto> ProjectedAsCollectionDto(this IEnumerable<Medicamento> medicamentos)
        {
            List<Medicamento> list = medicamentos.ToListEmptyWhenNull();

            return !list.Any() ? Enumerable.Empty<ItemFarmaciaPopularDto>() : list.Select(ProjectedAsDto);
        }

        /// <summary>
        /// There is no null guard, so a null medicamento fails here. Names differ between the two
        /// sides: entity QuantidadePrescrita fills QuantidadeDiariaPrescrita, and ValorPrecoVenda
        /// fills ValorUnitarioVendaApresentacao, mirroring the setters used in Morfar.
        /// </summary>
        public static ItemFarmaciaPopularDto ProjectedAsDto(this Medicamento medicamento)
        {
            return new ItemFarmaciaPopularDto
            {
                ProdutoServicoEmpresaReferencia = medicamento.ProdutoServicoEmpresaReferencia.ToStringOrEmpty(),
                AutorizacaoMedicamento = medicamento.AutorizacaoMedicamento.ToStringEmptyWhenNull(),
                CodigoBarra = medicamento.CodigoBarra.ToStringEmptyWhenNull(), Descricao = medicamento.Descricao.ToStringEmptyWhenNull(),
                QuantidadeDiariaPrescrita = medicamento.QuantidadePrescrita, 
                QuantidadeSolicitada = medicamento.QuantidadeSolicitada, 
                QuantidadeInformada = medicamento.QuantidadeInformada,
                ValorPrecoSubsidiadoMs = medicamento.ValorPrecoSubsidiadoMs,
                ValorPrecoSubsidiadoPaciente = medicamento.ValorPrecoSubsidiadoPaciente,
                ValorUnitarioVendaApresentacao = medicamento.ValorPrecoVenda, 
                TotalPrecoVendaApresentacao = medicamento.TotalPrecoVendaApresentacao,
                QuantidadeAutorizada = medicamento.QuantidadeAutorizada
            };
        }

        /// <summary>
        /// A missing authorisation becomes an AutorizacaoFarmaciaPopularDtoNull, so a request with
        /// no authorisation still yields a non-null Autorizacao on the DTO.
        /// </summary>
        public static AutorizacaoFarmaciaPopularDto ProjectedAsDto(this Autorizacao autorizacao)
        {
            if(autorizacao.IsNull())
                return new AutorizacaoFarmaciaPopularDtoNull();

            return new AutorizacaoFarmaciaPopularDto
            {
                AutorizacaoSolicitacao = autorizacao.AutorizacaoSolicitacao.ToStringEmptyWhenNull(),
                DescricaoMensagem = autorizacao.DescricaoMensagem.ToStringEmptyWhenNull(), NomePessoa = autorizacao.NomePessoa.ToStringEmptyWhenNull(),
                NumeroAutorizacao = autorizacao.NumeroAutorizacao.ToStringEmptyWhenNull(), SolicitacaoFarmacia = autorizacao.SolicitacaoFarmacia.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Returns an empty sequence for null or empty input and otherwise maps lazily, one
        /// MinisterioSaudeDto per request.
        /// </summary>
        public static IEnumerable<MinisterioSaudeDto> ProjectedAsCollectionMinisterioSaudeDto(this IEnumerable<FarmaciaPopular> farmaciasPopulares)
        {
            List<FarmaciaPopular> list = farmaciasPopulares.ToListEmptyWhenNull();

            return !list.Any() ? Enumerable.Empty<MinisterioSaudeDto>() : list.Select(ProjectAsMinisterioSaudeDto);
        }

        /// <summary>
        /// NumeroAutorizacao is read straight from Autorizacao, so unlike ProjectedAsDto this
        /// requires a non-null authorisation. Valor carries the aggregate's ValorSubsidioMs, and
        /// the reference is the aggregate Id as a string.
        /// </summary>
        public static MinisterioSaudeDto ProjectAsMinisterioSaudeDto(this FarmaciaPopular farmaciaPopular)
        {
            return new MinisterioSaudeDto
            {
                DataInclusao = farmaciaPopular.DataInclusao, NumeroAutorizacao = farmaciaPopular.Autorizacao.NumeroAutorizacao, 
                FarmaciaPopularReferencia = farmaciaPopular.Id.ToStringOrEmpty(), Valor = farmaciaPopular.ValorSubsidioMs
            };
        }
    }
}
