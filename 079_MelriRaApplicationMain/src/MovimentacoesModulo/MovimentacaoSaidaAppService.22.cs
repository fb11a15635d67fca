/*
 * Builds a new outgoing-movement DTO for a company by projecting an origin DTO and then merging in
 * data from the stored movements whose references are passed in `idsMovimentacoes`. Each block
 * filters those source movements by a capability interface and writes into the one shared
 * `dtoAtualizado`. Some single-valued fields keep the first non-empty value found, others are
 * overwritten so the last match wins, and lists are accumulated across all movements. Items are
 * resolved against per-company product records and the active federal tax table, and an item
 * without a product record aborts the whole build with an exception. The later blocks read
 * `Documento` and `Empresa`, which the initial projection supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Eventos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.SessionFacade;
using MelriRa.Application.Main.SessionFacade.MovimentacoesSessao;
using MelriRa.Domain.Core.Extensions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.SegurancasAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto.Result;
using MelriRa.Infrastructure.Crosscutting.EntryPoint.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Application.Main.Dto.Financeiros;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        public async Task<MovimentacaoDto> GetReferenciaAsyncParaEmpresa(IUsuarioIdentity usuarioIdentity, MovimentacaoDto dtoOrigem, string[] idsMovimentacoes)
        {
            Configuracao configuracao = _configuracaoRepository.GetById(usuarioIdentity.EmpresaFilialUsuario.EmpresaReferencia);
            // The projection is declared with the base DTO type, so this cast needs it to return a
            // `MovimentacaoDto` at runtime; otherwise an `InvalidCastException` is thrown.
            var dtoAtualizado = (MovimentacaoDto)await ProjectedMovimentacaoBaseAsDto(usuarioIdentity, dtoOrigem);

            // Links the new DTO back to the DTO it was derived from.
            dtoAtualizado.ReferenciaEmpresaOrigemId = dtoOrigem.Id;

            // Every block below re-enumerates this same sequence of source movements. Each block
            // only reads the movements that implement the interface it tests.
            var movimentacoesOrigem = _movimentacaoRepositoryRead
                 .GetByReferencia(idsMovimentacoes);

            //----------CONSUMIDOR FINAL
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoIndicadorOperacaoConsumidorFinal>(t))
                .ToDo(mov => dtoAtualizado.IndicadorOperacao = ((IMovimentacaoIndicadorOperacaoConsumidorFinal)mov).IndicadorOperacaoConsumidorFinal.ProjectedAsDto());

            //----------COMPRADOR
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoIndicadorPresencaComprador>(t))
                .ToDo(mov => dtoAtualizado.IndicadorPresencaComprador = ((IMovimentacaoIndicadorPresencaComprador)mov).IndicadorPresencaComprador.ProjectedAsDto());

            //----------VENDEDOR
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoVendedor>(t))
                .Cast<IMovimentacaoVendedor>()
                .ToDo(movimentacaoVendedor =>
                {
                    // The value is taken only while the field still holds the `PessoaDtoNull`
                    // null-object. The first source movement with a seller therefore wins, and
                    // later ones are ignored.
                    if (!movimentacaoVendedor.Vendedor.IsNull() && dtoAtualizado.VendedorResponsavel.Is<PessoaDtoNull>())
                        dtoAtualizado.VendedorResponsavel = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacaoVendedor.Vendedor);
                });

            //----------TÉCNICO
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoTecnico>(t))
                .Cast<IMovimentacaoTecnico>()
                .ToDo(movimentacaoTecnico =>
                {
                    // First-wins rule as for the seller: once a technician is set, the field is no
                    // longer `PessoaDtoNull`, so later movements cannot replace it.
                    if (!movimentacaoTecnico.Tecnico.IsNull() && dtoAtualizado.TecnicoResponsavel.Is<PessoaDtoNull>())
                        dtoAtualizado.TecnicoResponsavel = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacaoTecnico.Tecnico);
                });

            //----------TABELA DE PREÇO
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoTabelaPreco>(t))
                .Cast<IMovimentacaoTabelaPreco>()
                .ToDo(movimentacaoTabelaPreco =>
                {
                    // First-wins as well: the price table is copied only while the DTO still holds
                    // `TabelaPrecoDtoNull`.
                    if (!movimentacaoTabelaPreco.TabelaPreco.IsNull() && dtoAtualizado.TabelaPreco.Is<TabelaPrecoDtoNull>())
                        dtoAtualizado.TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(movimentacaoTabelaPreco.TabelaPreco);
                });

            // TRANSPORTADORA
            movimentacoesOrigem
               .Where(t => HelperObject.Is<IMovimentacaoTranportadora>(t))
               .Cast<IMovimentacaoTranportadora>()
               .ToDo(movimentacaoTransportadora =>
               {
                   // The carrier snapshot comes from the movement's person history. Only the first
                   // non-null carrier is kept, and the vehicle lookup below runs only for that
                   // one.
                   if (!movimentacaoTransportadora.Transportadora.IsNull() && dtoAtualizado.Transportadora.Is<PessoaDtoNull>())
                   {
                       dtoAtualizado.Transportadora = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacaoTransportadora.Transportadora);

                       // Vehicles are not part of the history snapshot, so the current person
                       // record is loaded by its reference to read its wallet.
                       var transportadora = _pessoaRepositoryRead.GetById(movimentacaoTransportadora.Transportadora.PessoaReferencia);

                       // Vehicles are attached only when the person is still flagged as a carrier
                       // and has at least one vehicle. In every other case the projected list is
                       // left as it is.
                       if (transportadora.IsTransportadora && transportadora.Carteira.Veiculos.Any())
                           dtoAtualizado.Transportadora.Veiculos = VeiculoProjection.ProjectedAsCollectionDto(transportadora.Carteira.Veiculos);
                   }

                   // VOLUMES
                   HelperObject.ToDo<IMovimentacaoVolume>(movimentacaoTransportadora, movimentacaoVolume =>
                   {
                       // Volumes are appended, not replaced. With two movements of 2 and 3
                       // volumes, the DTO ends with 5. This block sits inside the carrier loop, so
                       // only movements that also implement the carrier interface contribute
                       // volumes.
                       var volumes = dtoAtualizado.Volumes.ToListEmptyWhenNull();

                       volumes.AddRange(VolumeProjection.ProjectedAsCollectionDto(movimentacaoVolume.Volumes));

                       dtoAtualizado.Volumes = volumes;
                   });
               });

            //OBSERVAÇÕES
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoObservacao>(t))
                .Cast<IMovimentacaoObservacao>()
                .ToDo(movimentacaoObservacao =>
                {
                    // Notes are joined with a newline between them. For "A" then "B" the result is
                    // "A\nB", and the first note gets no leading newline.
                    if (HelperString.IsNullOrEmpty(dtoAtualizado.Observacao))
                        dtoAtualizado.Observacao += string.Format("{0}", movimentacaoObservacao.Observacao);
                    else
                        dtoAtualizado.Observacao += string.Format("{0}{1}", Environment.NewLine, movimentacaoObservacao.Observacao);
                });

            // VENCIMENTO
            movimentacoesOrigem
                .ToList()
                .ToDo(
                movimentacao =>
                {
                    // Installments are read only from movements that are both a
                    // `DocumentoAuxiliar` and a payment/receipt movement. Each match replaces the
                    // whole list, so the last such movement wins.
                    HelperObject.ToDo<DocumentoAuxiliar>(movimentacao, movimentacaoPagamentoRecebimento =>
                        {
                            HelperObject.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacao, pr =>
                                {
                                    ((MovimentacaoBaseDto)dtoAtualizado).PagamentosRecebimentos = PagamentoRecebimentoProjection.ProjectedAsCollectionDto(pr.PagamentoRecebimento.Parcelas).ToListEmptyWhenNull();
                                });
                        });
                });

            // ANEXO
            var anexosDto = await BuscarAnexos(idsMovimentacoes);

            // The attachment list is only replaced when at least one attachment was found;
            // otherwise the projected value stays.
            if (anexosDto.IsNotNullOrEmpty())
                dtoAtualizado.Anexos = anexosDto.ToListEmptyWhenNull();

            // ANIMAL / OBJETO
            var listaObjetoMovimentacaoDto = new List<MovimentacaoObjetoDto>();

            // Objects from all movements are flattened with no de-duplication. Each gets an empty
            // `Id` so it is saved as a new row, and its `Referencia` is set to the source object's
            // id.
            movimentacoesOrigem
                .ToList()
                .SelectMany(mov => mov.Objetos)
                .Select(mov => mov)
                .ToList()
                .ForEach(objetoMovimentacao =>
                            {
                                var objetoMovimentacaoDto = new MovimentacaoObjetoDto
                                {
                                    Id = "",
                                    Marca = objetoMovimentacao.Marca,
                                    Objeto = objetoMovimentacao.Objeto.ProjectedAsDto(),
                                    Placa = objetoMovimentacao.Placa,
                                    Referencia = objetoMovimentacao.Objeto.Id.ToString()
                                };

                                listaObjetoMovimentacaoDto.Add(objetoMovimentacaoDto);
                            });

            // The projected list is only overwritten when at least one object was collected.
            if (listaObjetoMovimentacaoDto.IsNotNullOrEmpty())
                dtoAtualizado.MovimentacaoObjetos = listaObjetoMovimentacaoDto;

            //ANIMAL
            var listaAnimalDto = new List<MovimentacaoAnimalDto>();

            // Animals are de-duplicated by `AnimalReferencia`: the first occurrence across all
            // movements is kept and repeats are skipped.
            movimentacoesOrigem
                .Where(movimentacao => HelperObject.Is<IMovimentacaoAnimal>(movimentacao))
                .Cast<IMovimentacaoAnimal>()
                .ToDo(movimentacao =>
                {
                    movimentacao.Animais
                    .ToList()
                    .ToDo(animal =>
                    {
                        // The cast to `AnimalMovimentacao` requires every element of `Animais` to
                        // be that concrete type, or the projection throws.
                        if (!listaAnimalDto.Where(x => animal.AnimalReferencia.Equals(x.AnimalReferencia)).Any())
                            listaAnimalDto.Add(((AnimalMovimentacao)animal).ProjectedAsDto());
                    });
                });

            if (listaAnimalDto.IsNotNullOrEmpty())
                dtoAtualizado.Animais = listaAnimalDto;

            // DOCUMENTO FISCAL REFERENCIADO
            var documentoFiscalReferenciadoDto = new List<DocumentoFiscalReferenciadoDto>();

            // Referenced fiscal documents from every movement are concatenated. Each entry's `Id`
            // is built from the new DTO's document series and number, so all entries share the
            // same `Id` value.
            movimentacoesOrigem
                .Where(t => HelperObject.Is<IMovimentacaoDocumentoReferenciado>(t))
                .Cast<IMovimentacaoDocumentoReferenciado>()
                .ToDo(mov =>
                {
                    var documentosFiscaisDto = new List<DocumentoFiscalReferenciadoDto>();

                    mov.DocumentosFiscaisReferenciados.Select(documento => new DocumentoFiscalReferenciadoDto
                    {
                        Id = dtoAtualizado.Documento.Serie + dtoAtualizado.Documento.Numero,
                        EnviarChaveAcesso = documento.EnviarChaveAcesso,
                        ModeloDfe = documento.ModeloDfe,
                        ChaveAcesso = documento.ChaveAcesso,
                        Serie = documento.Serie,
                        Numero = documento.Numero.ToString(),
                        AnoMes = documento.AnoMes,
                        CnpjOuCpf = documento.CnpjOuCpf
                    })
                    .ToDo(documentosFiscaisDto.Add);

                    documentoFiscalReferenciadoDto.AddRange(documentosFiscaisDto);
                });

            // The referenced-document list is replaced only when at least one entry exists.
            if (documentoFiscalReferenciadoDto.IsNotNullOrEmpty())
                dtoAtualizado.DocumentoFiscalReferenciados = documentoFiscalReferenciadoDto;


            // MOVIMENTAÇÃO REFERENCIADA
            var movimentacaoReferenciadaDto = new List<MovimentacaoReferenciadaDto>();
            // For each movement that carries references, every source movement with a reference id
            // different from that movement's own id is added. This is one pass per matching
            // movement, so with two such movements the same referenced movement can be added
            // twice.
            movimentacoesOrigem
                .Where(c => HelperObject.Is<IMovimentacaoReferenciada>(c))
                .ToDo(c =>
                {
                    movimentacoesOrigem
                        .Where(t => t.MovimentacaoReferenciaId != null)
                        .Where(t => t.MovimentacaoReferenciaId.ToStringEmptyWhenDefault() != c.Id.ToStringEmptyWhenDefault())
                        .Distinct()
                        .ToList()
                        .ToDo(mov =>
                            {
                                // Only the id and reference date are copied from the referenced
                                // movement. `Id` is left empty so the link is created fresh.
                                var movimentacao = _movimentacaoRepositoryRead.GetById(mov.MovimentacaoReferenciaId.ToStringEmptyWhenDefault());
                                movimentacaoReferenciadaDto.Add(new MovimentacaoReferenciadaDto
                                {
                                    Id = "",
                                    MovimentacaoReferenciaId = movimentacao.Id.ToStringEmptyWhenDefault(),
                                    DtReferencia = movimentacao.DtReferencia
                                });
                            });
                });

            if (movimentacaoReferenciadaDto.IsNotNullOrEmpty())
                dtoAtualizado.MovimentacoesReferenciadas = movimentacaoReferenciadaDto;

            // ITENS
            var itensDto = new List<ItemDto>();

            // Per-company product records are fetched once for the source references and then
            // searched in memory for each item.
            var produtosServicosEmpresas = _produtoServicoEmpresaRepositoryRead
                .GetByReferenciaEmpresa(idsMovimentacoes);

            // The active federal tax table is also fetched once. Below, an item whose tax
            // reference is not in it gets a null tax entry, passed on to the projection.
            var tributacoesFederal = _tributacaoFederalRepositoryRead
                .GetTabelaAtiva();

            movimentacoesOrigem
               .SelectMany(mov => mov.Itens)
               .ToList()
               .ForEach(item =>
                {
                    // FIND ProdutoServEmp
                    var produtoServicoEmpresa = produtosServicosEmpresas.FirstOrDefault(x => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia);

                    // A single item without a product record in the reference list throws and
                    // aborts the whole build, so no partial DTO is returned.
                    if (produtoServicoEmpresa == null)
                        throw new ApplicationServiceException("Atenção!" + Environment.NewLine + "O item " + item.ProdutoServico.Descricao + " não foi encontrado na Central de Referências.");

                    var tributacaoFederal = tributacoesFederal
                        .FirstOrDefault(x => x.Id == produtoServicoEmpresa.TributacaoFederalReferencia);

                    var novoItem = ItemDtoProjection.ProjectedAsDto(produtoServicoEmpresa, item, tributacaoFederal);

                    // Uses the company id already set on the new DTO by the projection. If several
                    // active records match, each iteration overwrites the two codes, so the last
                    // one wins.
                    _produtoEmpresaRepositoryRead
                        .GetByProdutoServicoEmpresaAtivo(dtoAtualizado.Empresa.Id, novoItem.ProdutoServico.Id)
                        .ToDo(x =>
                        {
                            novoItem.CodigoEspecificadorSubstituicaoTributaria = ((ProdutoEmpresaPersistencia)x).CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                            // The benefit code is sent only when the item's tax percentage asks
                            // for it. The product-company code takes priority and falls back to
                            // the percentage's code when empty. For example, an empty
                            // product-company code with a percentage code "X" gives "X".
                            novoItem.CodigoBeneficioFiscalUf = novoItem.Percentual.EnviarCodigoBeneficioFiscal
                                ? string.IsNullOrEmpty(((ProdutoEmpresaPersistencia)x).CodigoBeneficioFiscalUf)
                                    ? novoItem.Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()
                                    : ((ProdutoEmpresaPersistencia)x).CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()
                                : string.Empty;
                        });

                    itensDto.Add(novoItem);
                });

            // Items from all source movements are merged here into one list before being assigned.
            dtoAtualizado.Itens = itensDto
                .AgruparItensIguais();

            //VERIFICA EXISTENCIA DE MOVIMENTAÇÃO ORDEM SERVIÇO
            movimentacoesOrigem
                .Where(z => z.Itens
                    .Where(i => HelperObject.Is<IItemDocumentoAuxiliarOrdemServico>(i))
                .Count() > 0).ToDo(x => dtoAtualizado.MovimentacaoOrdemServico = true);

            // The IBS/CBS code is always reset to a fresh empty DTO, discarding whatever the
            // projection produced.
            dtoAtualizado.CodigoIbsCbs = new CodigoIbsCbsDto();

            // The DTO is returned without being persisted here.
            return dtoAtualizado;
        }
    }
}
