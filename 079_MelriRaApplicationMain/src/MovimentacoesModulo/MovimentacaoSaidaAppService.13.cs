/*
 * Builds and saves outgoing movement documents for an animal or an object, and offers smaller
 * lookups and updates on stored movements. Both Gerar methods follow the same path: build a
 * minimal DTO, enrich it through AtualizarDto, attach the owner record and items, turn it into an
 * entity, number it from the configured DAV sequence, add it to the write repository, and return a
 * re-enriched DTO. The two private helpers merge custom fields from two PersonalizadoDto values,
 * one group per custom type.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Itens;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo.CondicoesPagamentos;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ClassificacoesFiscaisOperacoes;
using MelriRa.Application.Main.Dto.Cadastros.CondicoesPagamentos;
using MelriRa.Application.Main.Dto.Cadastros.Departamentos;
using MelriRa.Application.Main.Dto.Cadastros.FormasPagamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.FinalidadesEmissaoNFe;
using MelriRa.Application.Main.Dto.Movimentacoes.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Movimentacoes.TiposFrete;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CalculosMovimentacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.HoraJornada;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Servicos.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Servicos.Services;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Servicos.Services.Validators;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CondicoesPagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormasPagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ZenrizoDelivery.Services;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Servicos.Models;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Servicos.Services;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Servicos.Services.Validators;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EqualityComparer;
using MelriRa.Infrastructure.Crosscutting.Extensions.EnumToDescricaoConverter;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Providers.Validation;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe.TiposImportacao;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.ValorPorExtenso;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Model;
using MelriRa.Application.Core.Contracts.CadastrosModulo.Animais;
using MelriRa.Application.Core.Contracts.CadastrosModulo.Objetos;
using MelriRa.Application.Core.Contracts.FinanceirosModulo.ContasReceber;
using MelriRa.Application.Core.Contracts.FinanceirosModulo.PagamentosRecebimentos;
using MelriRa.Application.Core.Interfaces.Servicos;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosModulo.AlterarDadosProduto;
using MelriRa.Application.Core.Projections.CadastrosModulo.Itens;
using MelriRa.Application.Core.Projections.CadastrosModulo.Itens.ItensCodigoBarras;
using MelriRa.Application.Core.Projections.CadastrosModulo.Pessoa;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.ZenrizoDelivery;
using MelriRa.Application.Core.Projections.FiscalModulo.Cfops;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.AlterarDadosComplementaresProducao;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.AlterarDadosComplementaresTransferencia;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Cadastros.Funcionarios;
using MelriRa.Application.Main.Dto.Cadastros.Itens.CodigoBarra;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.RestringirBuscaProduto;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecoes.SelecaoNaturezaOperacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sequenciais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sequenciais.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Transacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ValorPorExtenso.ExtensoDinheiro;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ValorPorExtenso.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Sepes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Contratos.Models;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Contratos.Services;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Contratos.Services.Validators;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Dtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FinalidadesEmissaoNFe;
using MelriRa.Application.Core.Projections.CadastrosModulo.ClassificacoesFiscaisOperacoes;
using MelriRa.Application.Core.Projections.CadastrosModulo.FormaPagamento;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Nfce;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.PafEcf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sequenciais.ItensType;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SistemaZenrizo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.UnidadesMedidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CondicoesPagamentos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Funcionarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Itens.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Itens.Services.Validators;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ItensCodigoBarra;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.LocaisEstoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizados.Services.PersonalizadoMesclar;
using MelriRa.Domain.Main.Aggregates.FiscalAgg;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.Cfops.Services;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.Cfops.Services.Validator;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.Cfops.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Contratos.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Dtos.Origem;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Dtos.Origem.Models;
using MelriRa.Infrastructure.Crosscutting.Extensions.EnumToDescricaoConverter.PdfToken;
using MelriRa.Infrastructure.Crosscutting.Model.ClassificacoesOperacoesFiscais;
using MelriRa.Infrastructure.Crosscutting.Model.DetalhesItens;
using MelriRa.Infrastructure.Crosscutting.Model.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Model.FormasPagamento.EmissaoNfce;
using MelriRa.Infrastructure.Crosscutting.Model.FormasPagamento.EmissaoNfe;
using MelriRa.Infrastructure.Crosscutting.Model.FormasPagamento.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Model.Impostos;
using MelriRa.Infrastructure.Crosscutting.Model.MapeamentoCest;
using MelriRa.Infrastructure.Crosscutting.Model.MapeamentoCest.Dados;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Paginated;
using MelriRa.Infrastructure.Data.Core.Repositories;
using Enums = MelriRa.Infrastructure.Crosscutting.Model.Impostos.Enums;
using MongoDB.Bson;
using MelriRa.Main.Infrastructure.Crosscutting.Extensions;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.ImprimirDavsEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.EmitirCupomContratoEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.AceitarCancelarContratosSepeEccf;
using MelriRa.Infrastructure.Crosscutting.DocumentoFormatadoImpressao.GerarLinhaProduto;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.AlterarDavsPresidio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.CancelarContratosSepeOrcamentoEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.CancelarDavPedidosEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.DevolucaoContratosSepeOrcamentosEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.UsarSaldoContasDisponiveis;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Permissoes.Restricoes.UsarSaldoProdutoEccf;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.PafEcf.Services;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ClassificacoesFiscaisOperacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ClassificacoesFiscaisOperacoes.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ItensCodigoBarra.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ItensCodigoBarra.Services;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.Cfops;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Contratos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Dtos.Origem.Models.ConsignadosParaRetorno;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.EstoquesMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services.CalculoTotais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services.TotaisFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services.TotaisFiscais.INSS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services.TotaisFiscais.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensMovimentacoes.Services.TotaisFiscais.PIS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Servicos.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transferencias.Services;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Vacinas.Services.Validators;
using MelriRa.Main.Infrastructure.Crosscutting.Extensions.ZenrizoDelivery;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async Task<MovimentacaoDto> GerarDavOsConsultaVacina(IEnumerable<ItemDto> itens, AnimalDto animalDto, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The company comes from the user's IdEmpresa, and configuration is read per user;
            // that configuration later supplies both the projection settings and the sequence used
            // for numbering.
            var empresaDto = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // Only the owner, company, type and system-calculated flag are set here; everything
            // else is left for AtualizarDto to fill in before items are attached.
            var movimentacaoDto = new MovimentacaoDto()
            {
                Pessoa = animalDto.Proprietario,
                Empresa = empresaDto,
                Tipo = TipoMovimentacao.Saida,
                CalculadoPeloSistema = true
            };

            // AtualizarDto is typed to the base DTO, so the as-cast recovers the MovimentacaoDto
            // needed to set Animais, FinalidadeEmissaoNfe and the other derived members below.
            var movimentacaoBaseDto = await AtualizarDto(usuarioIdentity, movimentacaoDto);
            var movimentacao = movimentacaoBaseDto as MovimentacaoDto;

            // A single animal entry is created from the animal's Id and Nome, and every item is
            // linked to this one entry below.
            movimentacao.Animais = new List<MovimentacaoAnimalDto>
            {
                new MovimentacaoAnimalDto
                {
                    AnimalReferencia = animalDto.Id,
                    AnimalNome = animalDto.Nome
                }
            };

            // Both values are taken from static tables by code: 1 for the emission purpose and 23
            // for the operation nature. FirstOrDefault followed by ProjectedAsDto depends on those
            // codes being present in the tables.
            movimentacao.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1).ProjectedAsDto();
            movimentacao.NaturezaOperacao = NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23).ProjectedAsDto();
            ((List<ItemDto>)movimentacao.Itens).AddRange(itens);

            // This loop runs after AddRange, so the animal link is set on every item in the list,
            // including any that AtualizarDto had already placed there.
            foreach (var item in movimentacao.Itens)
            {
                item.MovimentacaoAnimal = movimentacao.Animais.FirstOrDefault();
            }

            // The receipt amount is the sum of TotalLiquido over items not marked Cancelado,
            // rounded to two decimals. For example, items of 10.123 and 5.50 plus a cancelled item
            // of 3.00 give 15.623, which becomes 15.62. The receipt replaces any
            // PagamentosRecebimentos list set earlier.
            var recebimentoDto = ObterDtoCriarRecebimento(movimentacao.Itens.Where(item => !item.Cancelado).Sum(x => x.TotalLiquido).ArredondarParaDuasCasasDecimais(), movimentacaoDto.Pessoa, usuarioIdentity);
            movimentacao.PagamentosRecebimentos = new List<RecebimentoDto> { recebimentoDto };

            // The DTO becomes an entity only after the items, links and receipt are in place, so
            // the projection sees the finished document. The user name and configuration are
            // passed in with it.
            var movimentacaoEntity = DocumentoAuxiliarVendaOrdemServicoProjection.MorfarDocumentoAuxiliarVendaOrdemServico(movimentacao, usuarioIdentity.NomeUsuario, configuracao);
            // The number comes from the next value of the sequence whose id is stored in
            // configuration.Saida.SequenciaMovimentacaoDav.Referencia. ObjectId.Parse throws a
            // FormatException if that reference is not a valid ObjectId string. Each call consumes
            // one sequence value, and the number is set before Add so the stored entity carries
            // it.
            movimentacaoEntity.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));

            _movimentacaoRepositoryWrite.Add(movimentacaoEntity);

            // The result is projected back from the entity, not from the working DTO, and passed
            // through AtualizarDto again. This way the caller gets the number and any data the
            // projection derived.
            return await AtualizarDto(usuarioIdentity, movimentacaoEntity.ProjectedAsDto()) as MovimentacaoDto;
        }

        public async Task<MovimentacaoDto> GerarDavOsCreditoPorServico(IEnumerable<ItemDto> itens, ObjetoDto objetoDto, string departamentoVendaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var empresaDto = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // The owner is loaded from the object's PessoaReferencia. The cast to
            // IRepositoryRead<Pessoa> is what exposes GetById on this repository field.
            var pessoa = ((IRepositoryRead<Pessoa>)_pessoaRepositoryRead).GetById(HelperObjectId.TryParseReferencia(objetoDto.PessoaReferencia));

            var pessoaDto = pessoa.ProjectedAsDto();

            var movimentacaoDto = new MovimentacaoDto()
            {
                Pessoa = pessoaDto,
                Empresa = empresaDto,
                Tipo = TipoMovimentacao.Saida,
                CalculadoPeloSistema = true
            };

            // This follows the same enrichment step as the animal flow. The as-cast gives access
            // to Objetos on the derived DTO.
            var movimentacaoBaseDto = await AtualizarDto(usuarioIdentity, movimentacaoDto);
            var movimentacao = movimentacaoBaseDto as MovimentacaoDto;

            // The object DTO is wrapped in one MovimentacaoObjetoDto, and this single entry is
            // shared by every item below.
            movimentacao.Objetos = new List<MovimentacaoObjetoDto>
            {
                new MovimentacaoObjetoDto
                {
                    Objeto = objetoDto
                }
            };

            // These use the same table codes as the animal flow: purpose code 1 and nature code
            // 23.
            movimentacao.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1).ProjectedAsDto();
            movimentacao.NaturezaOperacao = NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23).ProjectedAsDto();

            ((List<ItemDto>)movimentacao.Itens).AddRange(itens);

            // Every item in the list is linked to the single object entry, including any items
            // that were there before the new ones were added.
            foreach (var item in movimentacao.Itens)
            {
                item.MovimentacaoObjeto = movimentacao.Objetos.FirstOrDefault();
            }

            // No receipt is attached in this flow. The entity is built straight from the items and
            // the object link, then numbered from the same DAV sequence as the animal flow.
            var movimentacaoEntity = DocumentoAuxiliarVendaOrdemServicoProjection.MorfarDocumentoAuxiliarVendaOrdemServico(movimentacao, usuarioIdentity.NomeUsuario, configuracao);
            movimentacaoEntity.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));

            _movimentacaoRepositoryWrite.Add(movimentacaoEntity);

            return await AtualizarDto(usuarioIdentity, movimentacaoEntity.ProjectedAsDto()) as MovimentacaoDto;
        }

        /// <summary>
        /// Returns up to quantidadeRegistros movements of the given type for the user's company, in
        /// the order described below.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarMovimentacaoPorQuantidadeRegistros(
            int quantidadeRegistros,
            TipoMovimentacao tipo,
            IUsuarioIdentity usuarioIdentity)
        {
            // Selection of the latest records is left to the repository. It is scoped to
            // usuarioIdentity.IdEmpresa, so movements from other companies are not returned.
            var movimentacoesDto =
                await
                    _movimentacaoRepositoryRead.ObterUltimasMovimentacoes(quantidadeRegistros, tipo,
                        usuarioIdentity.IdEmpresa);

            // The repository result is re-sorted by Id in descending order after projection, so
            // the returned order does not depend on the order the repository used.
            return movimentacoesDto.ProjectedAsCollectionDto().OrderByDescending(x => x.Id);
        }

        /// <summary>
        /// Turns off notification on one stored movement by loading it, changing the flag and
        /// saving it again.
        /// </summary>
        public void PararNotificacao(string idMovimentacao)
        {
            // The string id is converted with HelperObjectId.TryParseReferencia before the lookup.
            // GetById is reached through the IRepositoryRead<Movimentacao> cast.
            var movimentacao = ((IRepositoryRead<Movimentacao>)_movimentacaoRepositoryRead).GetById(HelperObjectId.TryParseReferencia(idMovimentacao));
            movimentacao.SetarNotificar(false);
            // Update must follow SetarNotificar, because the flag change exists only on the loaded
            // entity until it is written back.
            _movimentacaoRepositoryWrite.Update(movimentacao);
        }

        /// <summary>
        /// Loads all movements whose Id is in the given references and returns them as base DTOs,
        /// without the extra enrichment done by AtualizarDto.
        /// </summary>
        public IEnumerable<MovimentacaoBaseDto> ObterMovimentacoesPorReferencia(IEnumerable<string> movimentacoesReferencia)
        {
            // Each reference string is converted with TryParseReferencia, and the resulting ids
            // are used in a single GetIn query on Id.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesReferencia.Select(x => HelperObjectId.TryParseReferencia(x)));
            var movimentacoesDto = movimentacoes.ProjectedAsCollectionBaseDto();

            return movimentacoesDto;
        }

        /// <summary>
        /// The destination's fields are placed before the origin's fields. Because GroupBy keeps
        /// groups in order of first appearance, destination types stay first, and in each group a
        /// destination field comes before the matching origin field.
        /// </summary>
        private static PersonalizadoDto MesclarCamposPersonalizados(PersonalizadoDto destino, PersonalizadoDto origem)
        {
            // Null-object fields (CampoPersonalizadoDtoNull) are removed before grouping. Fields
            // are grouped by TipoPersonalizado.Id, so each custom type produces exactly one merged
            // field.
            var campos = destino.Campos.ToListEmptyWhenNull()
                .Concat(origem.Campos.ToListEmptyWhenNull())
                .Where(campo => campo.IsNot<CampoPersonalizadoDtoNull>())
                .GroupBy(campo => campo.TipoPersonalizado.Id)
                .Select(MesclarCampoPersonalizadoDoMesmoTipo)
                .ToList();

            // Tipos are taken only from the destination; the origin's type list does not reach the
            // result.
            return new PersonalizadoDto
            {
                Campos = campos,
                Tipos = destino.Tipos.ToListEmptyWhenNull()
            };
        }

        /// <summary>
        /// Merges all fields that share one custom type id into a single field, using the order set
        /// by MesclarCamposPersonalizados.
        /// </summary>
        private static CampoPersonalizadoDto MesclarCampoPersonalizadoDoMesmoTipo(IGrouping<string, CampoPersonalizadoDto> grupo)
        {
            // The reference field is the first one in the group with HasValue, or the first one in
            // the group if none has a value. Since destination fields come first, a destination
            // field that has a value wins over one from the origin.
            var referencia = grupo.FirstOrDefault(campo => campo.HasValue) ?? grupo.First();
            // Fields of a non-text type are never combined: the reference field is returned as it
            // is, and the values of the other fields in the group are dropped.
            if (!referencia.TipoPersonalizado.IsTexto)
            {
                return referencia;
            }

            // Text values are trimmed, blank values are removed, and exact duplicates are removed
            // while first-seen order is kept. The duplicate check uses default string equality, so
            // it is case-sensitive. For example, "Calmo", " Calmo " and "Dócil" give the list
            // Calmo, Dócil.
            var valoresUnicos = grupo
                .Select(campo => campo.ValorTexto.ToStringEmptyWhenNull().Trim())
                .Where(valor => !string.IsNullOrWhiteSpace(valor))
                .Distinct()
                .ToList();

            // When every text value in the group is blank, no new field is built and the reference
            // field is returned unchanged.
            if (!valoresUnicos.Any())
            {
                return referencia;
            }

            // The unique values are joined with a newline, so the list Calmo, Dócil becomes
            // "Calmo\nDócil". The same string is used for both the stored text and the print text.
            var valorMesclado = string.Join("\n", valoresUnicos);
            // The new field copies only TipoPersonalizado and ExibirImpressao from the reference
            // field; any other properties of the reference are not carried into the merged result.
            return new CampoPersonalizadoDto
            {
                TipoPersonalizado = referencia.TipoPersonalizado,
                ExibirImpressao = referencia.ExibirImpressao,
                ValorTexto = valorMesclado,
                ValorParaImpressao = valorMesclado
            };
        }
    }
}
