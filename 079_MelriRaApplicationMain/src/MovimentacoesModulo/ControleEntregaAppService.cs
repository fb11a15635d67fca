/*
 * Handles delivery-control records for the company of the calling user. Adicionar maps a new DTO
 * to an entity, gives it the next number from the sequence named in the company configuration, and
 * stores it. Atualizar, AdicionarHistorico and AdicionarRegistroEntrega load the stored entity by
 * id, reject it if it is missing or belongs to another company, change it and write it back.
 * Pesquisar, VerificarMovimentacaoEmOutroControleDeEntrega and the two report methods build
 * specifications by company, situation, period or product and project what the repository returns
 * into DTOs. Each method parses usuarioIdentity.IdEmpresa as an ObjectId, so that value must be a
 * valid ObjectId string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Core.Projections;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Implements both the generic add and update service contracts for ControleEntregaDto, so
    /// Adicionar and Atualizar are the entry points other code uses for these two operations.
    /// </summary>
    public class ControleEntregaAppService : IControleEntregaAppService, IAdicionarEmpresaAppService<ControleEntregaDto>, IAtualizarEmpresaAppService<ControleEntregaDto>
    {
        /// <summary>
        /// Supplies the per-company configuration that names the sequence used to number new
        /// records.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Hands out successive numbers from a movement sequence and advances it on each call.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        /// <summary>
        /// Reads records by id and by specification, including paged and asynchronous queries.
        /// </summary>
        private readonly IRepositoryEmpresaRead<ControleEntrega> _controleEntregaRepositoryRead;
        private readonly IRepositoryWrite<ControleEntrega> _controleEntregaRepositoryWrite;

        public ControleEntregaAppService(
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRepositoryEmpresaRead<ControleEntrega> controleEntregaRepositoryRead,
            IRepositoryWrite<ControleEntrega> controleEntregaRepositoryWrite)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _controleEntregaRepositoryRead = controleEntregaRepositoryRead;
            _controleEntregaRepositoryWrite = controleEntregaRepositoryWrite;
        }

        public async Task<ControleEntregaDto> Adicionar(ControleEntregaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof (ControleEntregaDto).Name);
            // Adicionar accepts only a DTO for which IsTransient() is true, and Atualizar requires
            // the opposite, so a DTO can be valid for only one of the two paths.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(ControleEntregaDto).Name));

            // Morfar stamps the entity with the company and user name from the identity, so the
            // company of a new record never comes from the DTO.
            var controleEntrega = Morfar(dto, usuarioIdentity);

            var config = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // The configuration's exit section points to the sequence for delivery controls, and
            // the value Proximo returns is converted to int before it becomes the record number.
            var numero = _sequenciaMovimentacaoRepositoryWrite.Proximo(config.Saida.SequenciaControleEntrega.ReferenciaObjectId).ToInt();
            // The number is set before Add, so the record is stored already numbered.
            controleEntrega.SetarNumero(numero);
            _controleEntregaRepositoryWrite.Add(controleEntrega);

            // The DTO is projected from the in-memory entity just built, not read back from the
            // repository.
            return await Task.Factory.StartNew(() => Projetar(controleEntrega));
        }

        public async Task<ControleEntregaDto> Atualizar(ControleEntregaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof (ControleEntregaDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(ControleEntregaDto).Name));

            // ObjectId.Parse throws a FormatException when dto.Id is not a valid ObjectId string,
            // before any lookup happens.
            var controleEntregaEntity = _controleEntregaRepositoryRead.GetById(ObjectId.Parse(dto.Id));

            // A missing record and a record owned by another company give the same message, so
            // callers can't tell the two cases apart.
            if (controleEntregaEntity.IsNull() || !PertenceEmpresa(controleEntregaEntity, usuarioIdentity))
                throw new Exception("Controle de entrega não localizado!");

            var controleEntrega = Morfar(dto, usuarioIdentity);
            // The stored entity's Atualizar receives the freshly mapped instance and the user
            // name. The mapped instance, not the loaded one, is then passed to Update and
            // projected.
            controleEntregaEntity.Atualizar(controleEntrega, usuarioIdentity.NomeUsuario);

            _controleEntregaRepositoryWrite.Update(controleEntrega);

            return await Task.Factory.StartNew(() => Projetar(controleEntrega));
        }

        public ControleEntregaDto AdicionarHistorico(ControleEntregaHistoricoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(ControleEntregaHistoricoDto).Name);
            // The reference must be exactly 24 characters, the length of an ObjectId in hex text,
            // before it is parsed.
            AssertionConcern.AssertArgumentLength(dto.ControleEntregaReferencia, 24, 24, string.Format(Messages.exception_Invalido, "ControleEntregaReferencia"));

            var controleEntregaEntity = _controleEntregaRepositoryRead.GetById(ObjectId.Parse(dto.ControleEntregaReferencia));

            if (controleEntregaEntity.IsNull() || !PertenceEmpresa(controleEntregaEntity, usuarioIdentity))
                throw new Exception("Controle de entrega não localizado!");

            // The history entry is built with the user's name and applied through AlterarSituacao,
            // which changes the loaded entity before it is saved.
            var historico = HistoricoControleEntregaProjection.Morfar(dto, usuarioIdentity.NomeUsuario);
            controleEntregaEntity.AlterarSituacao(historico);

            _controleEntregaRepositoryWrite.Update(controleEntregaEntity);

            // Unlike Adicionar and Atualizar, this returns synchronously and projects the updated
            // loaded entity.
            return ControleEntregaProjection.ProjectedAsDto(controleEntregaEntity);
        }

        public ControleEntregaDto AdicionarRegistroEntrega(RegistroEntregaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(ControleEntregaHistoricoDto).Name);
            AssertionConcern.AssertArgumentLength(dto.ControleEntregaReferencia, 24, 24, string.Format(Messages.exception_Invalido, "ControleEntregaReferencia"));

            // The delivery entry is mapped before the record is looked up, so the mapping runs
            // even when the lookup then fails.
            var registroEntrega = RegistroEntregaProjection.Morfar(dto, usuarioIdentity.NomeUsuario);
            var controleEntregaEntity = _controleEntregaRepositoryRead.GetById(ObjectId.Parse(dto.ControleEntregaReferencia));

            if (controleEntregaEntity.IsNull() || !PertenceEmpresa(controleEntregaEntity, usuarioIdentity))
                throw new Exception("Controle de entrega não localizado!");

            controleEntregaEntity.AdicionarRegistroEntrega(registroEntrega);

            _controleEntregaRepositoryWrite.Update(controleEntregaEntity);

            return ControleEntregaProjection.ProjectedAsDto(controleEntregaEntity);
        }

        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The default filter is every record of the company in any situation. It stays in
            // force when the chosen code matches none of the three situations below.
            var execSpec = new DirectSpecification<ControleEntrega>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            var specification = pesquisaDto.Informacao as PesquisaControleEntregaDto;
            // The factory turns the situation code from the search DTO into a situation object. A
            // code for Concluido, for example, makes only the second check true, so the query is
            // limited to concluded records of the company.
            var situacao = FluentFactory<SituacaoControleEntregaFactory>.Init().Criar(specification.Situacao.Codigo);

            if (situacao.Is<Pendente>())
                execSpec = new DirectSpecification<ControleEntrega>(x => (x.Situacao is Pendente) && x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            if (situacao.Is<Concluido>())
                execSpec = new DirectSpecification<ControleEntrega>(x => (x.Situacao is Concluido) && x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            if (situacao.Is<Cancelado>())
                execSpec = new DirectSpecification<ControleEntrega>(x => (x.Situacao is Cancelado) && x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            // Results are paged with the DTO's page number and size and sorted by Numero in
            // descending order, so the newest numbers come first. The extra information of the
            // search DTO is passed to the repository as well.
            var pagina = (IPage<ControleEntrega>) await _controleEntregaRepositoryRead.Find(execSpec, specification.Informacao, pesquisaDto.Pagina, pesquisaDto.Tamanho, Infrastructure.Crosscutting.Enum.SortType.Decrescente, x => x.Numero);

            // The page metadata is kept, and only the entities on this page are projected to DTOs.
            return pagina.ProjectedAsDto(ControleEntregaProjection.ProjectedAsCollection(pagina.Lista));
        }

        protected ControleEntrega Morfar(ControleEntregaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return ControleEntregaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
        }

        protected ControleEntregaDto Projetar(ControleEntrega objeto)
        {
            return ControleEntregaProjection.ProjectedAsDto(objeto);
        }

        private static bool PertenceEmpresa(ControleEntrega controleEntrega, IUsuarioIdentity usuarioIdentity)
        {
            // Compares the record's company reference with the parsed company id of the identity.
            // It is used as the ownership check after every lookup by id.
            return controleEntrega.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }

        public async Task<string> VerificarMovimentacaoEmOutroControleDeEntrega(string movimentacaoId, IUsuarioIdentity usuarioIdentity)
        {
            // Cancelled controls are left out, so a movement that only appears in cancelled
            // controls counts as free.
            var execSpec = new DirectSpecification<ControleEntrega>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)) && 
                                                                         x.ReferenciaMovimentacoesReferenciadas.Contains(movimentacaoId) && 
                                                                         !(x.Situacao is Cancelado));

            var lista = await _controleEntregaRepositoryRead.FindAsync(execSpec);

            // Returns null when nothing matches. Otherwise it returns the number of the first
            // match as text; if two controls hold the movement, only one number is reported.
            return lista.IsNull() || lista.Any() == false ? null : lista.FirstOrDefault().Numero.ToString();
        }

        public IEnumerable<ControleEntregaDto> ObterControlesEntregaPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity)
        {
            // With consolidado set to true, the company filter is never added, and the report
            // covers the records of every company.
            var spec = (ISpecification<ControleEntrega>) new TrueSpecification<ControleEntrega>();

            if (!consolidado)
                spec = EntityBaseEmpresaSpecification<ControleEntrega>.PorEmpresa(usuarioIdentity.IdEmpresa);

            var specPeriodo = ControleEntregaSpecification.PorDataInclusao(spec, dataInicial, dataFinal);
            // The period filter on inclusion date is applied first, and the situation code then
            // narrows that result.
            var spec2 = ControleEntregaSpecification.PorSituacaoRelatorio(specPeriodo, situacao.Codigo);

            return ControleEntregaProjection.ProjectedAsCollection(_controleEntregaRepositoryRead.Find(spec2));        
        }

        public IEnumerable<ControleEntregaPorProdutoDto> ObterControlesEntregaPorProduto(DateTime dataInicial, DateTime dataFinal, string produtoEmpresaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Starts from the AtivoPorEmpresa specification for the user's company and then adds
            // the period and product filters.
            var spec0 = EntityEmpresaSpecification<ControleEntrega>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            var spec1 = ControleEntregaSpecification.PorDataInclusao(spec0, dataInicial, dataFinal);

            // The query keeps controls that contain the product, and the loop below picks out the
            // matching items again, because one control can hold other products as well.
            var spec2 = ControleEntregaSpecification.PorProdutoEmpresaReferencia(spec1, produtoEmpresaReferencia.TryParseReferencia());

            var controlesEntrega = _controleEntregaRepositoryRead.Find(spec2);

            var retorno = new List<ControleEntregaPorProdutoDto>();

            foreach (var controleEntrega in controlesEntrega)
            {
                // Each matching item becomes one row carrying the control's date and client. A
                // control with three items, one of them for the product, yields one row.
                retorno.AddRange(controleEntrega.Itens
                    .Where(x => x.ProdutoEmpresaReferencia.Equals(produtoEmpresaReferencia.TryParseReferencia()))
                    .Select(m => new ControleEntregaPorProdutoDto
                    {
                        CodigoInterno = m.CodigoInterno,
                        Descricao = m.ProdutoDescricao,
                        Data = controleEntrega.DataInclusao,
                        Marca = m.Marca,
                        PessoaDocumentoNome = string.Format("{0}-{1}", controleEntrega.Cliente.CpfCnpjFormatado, controleEntrega.Cliente.Nome),
                        Quantidade = m.Quantidade,
                        QuantidadeDevolvida = m.QuantidadeDevolvida,
                        QuantidadeEntregue = m.QuantidadeEntregue,
                        QuantidadePendente = m.QuantidadePendente,
                    }));
            }

            // The rows follow the order of the controls from the query and then the order of the
            // items within each control.
            return retorno;
        }
    }
}
