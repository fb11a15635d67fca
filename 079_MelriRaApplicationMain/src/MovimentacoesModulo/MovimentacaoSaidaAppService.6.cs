/*
 * Helpers for the outgoing-movement application service that prepare a MovimentacaoDto for
 * editing. ManterDadosDaPessoaInformadosNaMovimentacao copies person fields that the caller
 * changed into the movement's person. PreencherCamposBaseDto loads option lists and defaults from
 * configuration and the read repositories, choosing fiscal models and numbering sequences by the
 * movement's Tipo. AtualizarDto awaits PreencherDto and returns its result.
 * AdicionarClienteConsumidor puts a generated consumer person on a movement that has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        #region Privado

        /// <summary>
        /// Compares the person as submitted (pessoa) with the copy read back from storage
        /// (pessoaAtualizadaDaBase), field group by field group, and writes each differing
        /// submitted value into movimentacaoDto.Pessoa, so the movement keeps what the user typed.
        /// The name is the exception: it is written into pessoaAtualizadaDaBase, not the DTO.
        /// </summary>
        private static void ManterDadosDaPessoaInformadosNaMovimentacao(
            PessoaDto pessoa,
            PessoaDto pessoaAtualizadaDaBase,
            MovimentacaoDto movimentacaoDto)
        {
            // IE is compared by Numero alone, and both Ie objects are dereferenced directly, so
            // neither may be null. Example: submitted "123", stored "456", so the movement's IE
            // number becomes "123".
            if (pessoa.Ie.Numero != pessoaAtualizadaDaBase.Ie.Numero)
            {
                // A null-object IE is replaced by a new IEDto carrying only the number. A real IE
                // keeps its other fields and only Numero is overwritten.
                if (movimentacaoDto.Pessoa.Ie.Is<IEDtoNull>())
                    movimentacaoDto.Pessoa.Ie = new IEDto
                    {
                        Numero = pessoa.Ie.Numero
                    };
                else
                    movimentacaoDto.Pessoa.Ie.Numero = pessoa.Ie.Numero;
            }

            // RG is handled only when the submitted person has a physical part with an RG number,
            // so a missing number never clears the one on the movement.
            if (pessoa.Fisica?.Rg?.Numero != null)
            {
                if (pessoa.Fisica?.Rg?.Numero != pessoaAtualizadaDaBase.Fisica?.Rg?.Numero)
                {
                    // Unlike the checks above it, movimentacaoDto.Pessoa.Fisica is accessed
                    // without null-conditionals, so the movement's person must have a Fisica part
                    // when this branch runs.
                    if (movimentacaoDto.Pessoa.Fisica.Rg.Is<RGDtoNull>())
                        movimentacaoDto.Pessoa.Fisica.Rg = new RGDto
                        {
                            Numero = pessoa.Fisica.Rg.Numero
                        };
                    else
                        movimentacaoDto.Pessoa.Fisica.Rg.Numero = pessoa.Fisica.Rg.Numero;
                }
            }

            // The phone is compared through its ToText form, but only Numero is copied; a
            // null-object phone is replaced by a new TelefoneDto holding just that number.
            if (pessoa.TelefonePrincipal.ToText != pessoaAtualizadaDaBase.TelefonePrincipal.ToText)
                if (movimentacaoDto.Pessoa.TelefonePrincipal.Is<TelefoneDtoNull>())
                    movimentacaoDto.Pessoa.TelefonePrincipal = new TelefoneDto
                    {
                        Numero = pessoa.TelefonePrincipal.Numero
                    };
                else
                    movimentacaoDto.Pessoa.TelefonePrincipal.Numero = pessoa.TelefonePrincipal.Numero;

            // The e-mail is compared and copied by Endereco alone, with the same null-object
            // replacement as the phone.
            if (pessoa.EmailPrincipal.Endereco != pessoaAtualizadaDaBase.EmailPrincipal.Endereco)
                if (movimentacaoDto.Pessoa.EmailPrincipal.Is<EnderecoEletronicoDtoNull>())
                    movimentacaoDto.Pessoa.EmailPrincipal = new EnderecoEletronicoDto
                    {
                        Endereco = pessoa.EmailPrincipal.Endereco
                    };
                else
                    movimentacaoDto.Pessoa.EmailPrincipal.Endereco = pessoa.EmailPrincipal.Endereco;

            // The address is compared through ToText. The six fields are copied into the existing
            // address object with no null-object replacement, so EnderecoPrincipal must already be
            // a usable instance.
            if (pessoa.EnderecoPrincipal.ToText != pessoaAtualizadaDaBase.EnderecoPrincipal.ToText)
            {
                movimentacaoDto.Pessoa.EnderecoPrincipal.Cep = pessoa.EnderecoPrincipal.Cep;
                movimentacaoDto.Pessoa.EnderecoPrincipal.Logradouro = pessoa.EnderecoPrincipal.Logradouro;
                movimentacaoDto.Pessoa.EnderecoPrincipal.Numero = pessoa.EnderecoPrincipal.Numero;
                movimentacaoDto.Pessoa.EnderecoPrincipal.Complemento = pessoa.EnderecoPrincipal.Complemento;
                movimentacaoDto.Pessoa.EnderecoPrincipal.Bairro = pessoa.EnderecoPrincipal.Bairro;
                movimentacaoDto.Pessoa.EnderecoPrincipal.Municipio = pessoa.EnderecoPrincipal.Municipio;
            }

            // The name changes only for the system-reserved consumer, and the new name lands on
            // the stored copy rather than the movement DTO.
            if (pessoa.ConsumidorReservadoSistema && pessoa.Nome != pessoaAtualizadaDaBase.Nome)
                pessoaAtualizadaDaBase.Nome = pessoa.Nome;
        }

        /// <summary>
        /// Fills the movement DTO with the lists and defaults the editor needs. It throws a plain
        /// Exception when the default chart of accounts or cost center is missing, or when the
        /// NFe/NFCe or DAV sequence configured for the movement's Tipo is invalid. The NFe/NFCe and
        /// DAV blocks cover disjoint sets of Tipo values, so at most one of them sets
        /// OpcoesSequenciaMovimentacao.
        /// </summary>
        private void PreencherCamposBaseDto(
            Configuracao configuracao,
            MovimentacaoDto movimentacaoDto,
            Movimentacao movimentacaoDaBase)
        {
            #region Unidades de Medida

            // Every unit of measure is loaded, with no active filter.
            movimentacaoDto.UnidadesMedida =
                _unidadeMedidaRepositoryRead.Find(
                    UnidadeMedidaSpecification.All()).ProjectedAsCollectionDto().ToListEmptyWhenNull();

            #endregion

            #region Plano de conta

            // The ?? turns any missing link in the configuration chain into an empty string, which
            // the whitespace check then turns into an exception. So a null configuracao also fails
            // here, before the later direct accesses to configuracao.Saida.
            var referenciaCodigoUnico = configuracao?.Financeiro?.PlanoContaSaidaPadrao?.Referencia ?? string.Empty;

            if (string.IsNullOrWhiteSpace(referenciaCodigoUnico))
                throw new Exception("Defina um plano de conta padrão");

            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(referenciaCodigoUnico).Obter(referenciaCodigoUnico);

            movimentacaoDto.PlanoContaPadrao = planoConta.ProjectedAsDto();

            #endregion

            #region Centro de custo

            // Reuses the same variable and checks for the default cost center.
            referenciaCodigoUnico = configuracao?.Financeiro?.CentroCustoSaidaPadrao?.Referencia ?? string.Empty;

            if (string.IsNullOrWhiteSpace(referenciaCodigoUnico))
                throw new Exception("Defina um centro de custo padrão");

            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(referenciaCodigoUnico).Obter(referenciaCodigoUnico);

            movimentacaoDto.CentroCustoPadrao = centroCusto.ProjectedAsDto();

            #endregion

            #region Formas de pagamento

            // Payment methods and, further down, accounts are filtered by their Ativo
            // specifications.
            var formasPagamento = _formaPagamentoRepositoryRead.Find(FormaPagamentoSpecification.Ativo());

            movimentacaoDto.FormasPagamento = formasPagamento.ProjectedAsCollectionDto();

            #endregion

            #region Natureza de Operacao - CFOP

            // All operation natures are read, and the DTO's current NaturezaOperacao is passed to
            // the projection together with them.
            movimentacaoDto.OpcoesNaturezaOperacao =
                _naturezaOperacaoRepositoryRead.GetAll()
                    .ProjectedAsCollectionDtoAtivas(movimentacaoDto.NaturezaOperacao);

            #endregion

            #region Documentos Auxiliares Ordens Servicos

            // Status options come from static data, not from a repository.
            movimentacaoDto.OpcoesStatusDavOs =
                  StatusDocumentosAuxiliaresOrdensServicos.Dados.ProjectedAsCollectionDto();

            #endregion

            #region Contas

            var contas = _contaRepositoryRead.Find(ContaSpecification.Ativo());

            movimentacaoDto.Contas = contas.ProjectedAsCollectionDto();

            #endregion

            #region Modelos

            IEnumerable<OperacaoFiscalDto> operacoesFiscaisDto;

            // Service movements get only NFS-e models, and the first one becomes the selected
            // Modelo (null when the list is empty). Every other type gets all models except CTRC
            // and NFS-e, and Modelo is left as it was.
            switch (movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.Servico:

                    movimentacaoDto.OpcoesModelo =
                     ModelosDocumentoFiscal.Dados
                        .Where(x => x.Is<IModeloNfse>()).ProjectedAsCollectionDto();

                    movimentacaoDto.Modelo = movimentacaoDto.OpcoesModelo.FirstOrDefault();

                    break;
                default:

                    movimentacaoDto.OpcoesModelo =
                        ModelosDocumentoFiscal.Dados
                            .Where(x => !x.Is<IModeloCtrc>() && !x.Is<IModeloNfse>()).ProjectedAsCollectionDto();

                    break;
            }

            #endregion

            #region Sequencias Numeração da DFe e DAV

            // configuracao is dereferenced without ?. here; it is non-null because the
            // chart-of-accounts check above would already have thrown.
            if (movimentacaoDto.Tipo == TipoMovimentacao.NFCe ||
                movimentacaoDto.Tipo == TipoMovimentacao.NFE)
            {
                var sequenciaNFePadrao = configuracao.Saida.SequenciaMovimentacaoNFe;

                if (!sequenciaNFePadrao.IsValid)
                    throw new Exception("Sequência de numeração para nota fiscal eletrônica não encontrada");

                var sequenciasNfe =
                    _sequenciaMovimentacaoRepositoryRead.Find(SequenciaMovimentacaoSpecification.PorSequenciaNfe());

                movimentacaoDto.OpcoesSequenciaMovimentacao = sequenciasNfe.ProjectedAsCollectionDto();

                if (movimentacaoDaBase.IsNull())
                    movimentacaoDto.SequenciaMovimentacao =  
                        sequenciasNfe.FirstOrDefault(x => x.Id.Equals(sequenciaNFePadrao.ReferenciaObjectId)).ProjectedAsDto();
                else
                    movimentacaoDaBase.ToDo<DocumentoFiscalEletronico>(x =>
                    movimentacaoDto.SequenciaMovimentacao = sequenciasNfe.FirstOrDefault(s => s.Id.Equals(x.SequenciaMovimentacaoReferencia)).ProjectedAsDto());
                   

                // Serie is read from the first sequence in the query result, cast to SequenciaNFe,
                // independent of which sequence was selected above. It is null when there are
                // none.
                movimentacaoDto.Serie = sequenciasNfe.FirstOrDefault()?.To<SequenciaNFe>()?.Serie;
            }

            // These types use DAV numbering. The configured default sequence is always
            // preselected, whether or not the movement already exists.
            if (movimentacaoDto.Tipo == TipoMovimentacao.Saida
                || movimentacaoDto.Tipo == TipoMovimentacao.Entrada
                || movimentacaoDto.Tipo == TipoMovimentacao.PreVenda
                || movimentacaoDto.Tipo == TipoMovimentacao.PreVendaMesa
                )
            {
                var sequenciaDavPadrao = configuracao.Saida.SequenciaMovimentacaoDav;

                if (!sequenciaDavPadrao.IsValid)
                    throw new Exception("Sequência de numeração para documento auxiliar de venda (DAV) não encontrada!");

                var sequenciasDav =
                    _sequenciaMovimentacaoRepositoryRead.Find(SequenciaMovimentacaoSpecification.PorSequenciaDav());

                movimentacaoDto.OpcoesSequenciaMovimentacao = sequenciasDav.ProjectedAsCollectionDto();

                movimentacaoDto.SequenciaMovimentacao =
                    sequenciasDav.FirstOrDefault(x => x.Id.Equals(sequenciaDavPadrao.ReferenciaObjectId)).ProjectedAsDto();

                // For Entrada, the active custom types of modules 1 or 0 are loaded once and
                // shared by the movement and every item.
                if (movimentacaoDto.Tipo == TipoMovimentacao.Entrada)
                {
                    var tiposPersonalizadoPreVenda =
                   _tiposPersonalizadosRepositoryRead.Find(
                       TipoPersonalizadoSpecification.And(
                           EntitySpecification<TipoPersonalizado>.Ativo(),
                           TipoPersonalizadoSpecification.Or(
                               TipoPersonalizadoSpecification.PorModulo(1),
                               TipoPersonalizadoSpecification.PorModulo(0)))).ProjectedAsCollectionDto();

                    // Each item must have MovimentacaoObjeto, MovimentacaoAnimal and their
                    // Personalizado instances, since they are assigned without checks.
                    foreach (var item in movimentacaoDto.Itens)
                    {
                        item.MovimentacaoObjeto.Personalizado.Tipos = tiposPersonalizadoPreVenda;
                        item.MovimentacaoAnimal.Personalizado.Tipos = tiposPersonalizadoPreVenda;
                    }

                    movimentacaoDto.Personalizado = new PersonalizadoDto
                    {
                        Tipos = tiposPersonalizadoPreVenda
                    };

                    // A default object is added only to a movement not yet persisted and only when
                    // one is configured. It replaces any existing Objetos with a single-entry
                    // list.
                    if (movimentacaoDto.IsTransient() && !configuracao.Saida.ObjetoPadrao.ReferenciaObjectId.IsDefaultOrEmpty())
                    {
                        var objeto = _objetoRepositoryRead.GetById(configuracao.Saida.ObjetoPadrao.ReferenciaObjectId);

                        movimentacaoDto.Objetos = new List<MovimentacaoObjetoDto>
                        {
                            new MovimentacaoObjetoDto
                            {
                                Objeto =  objeto.ProjectedAsDto()
                            }
                        };
                    }
                }
            }

            // Runs for every Tipo: active fiscal operations whose CFOP code is above 5000. For
            // example, 5102 is kept and 1102 is left out.
            operacoesFiscaisDto =
                _operacaoFiscalRepositoryRead.GetByFields(
                    cfop => cfop.Ativo && cfop.Cfop.Codigo > 5000).ProjectedAsCollectionDto();

            movimentacaoDto.OperacoesFiscais = operacoesFiscaisDto;

            #endregion
        }

        #endregion

        #region Publico

        /// <summary>
        /// Public entry point that delegates the whole refresh to PreencherDto.
        /// </summary>
        public async Task<MovimentacaoBaseDto> AtualizarDto(IUsuarioIdentity usuarioIdentity,
            MovimentacaoBaseDto movimentacaoBaseDto)
        {
                 return await PreencherDto(usuarioIdentity, movimentacaoBaseDto);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the early return fires when a person is
        /// already present, or when the sale is not to a final consumer and the flag is off.
        /// Example: null-object person, SaidaConsumidorFinal false, iniciarComClienteConsumidor
        /// true, so a consumer is added.
        /// </summary>
        private void AdicionarClienteConsumidor(MovimentacaoDto dto, Pessoa empresa, bool iniciarComClienteConsumidor)
        {
            if (!dto.Pessoa.Is<PessoaDtoNull>() || !dto.SaidaConsumidorFinal && !iniciarComClienteConsumidor)
                return;

            // The generated consumer takes the company's main national address from its Carteira,
            // so empresa must not be null.
            dto.Pessoa = Consumidor.Criar()
                .ComEndereco(empresa.Carteira.EnderecoPrincipalNacional)
                .Build().ProjectedAsDto();

            // Adding the consumer also sets the operation indicator to final consumer, keeping
            // both fields consistent.
            dto.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().ProjectedAsDto();
        }

        #endregion
    }
}
