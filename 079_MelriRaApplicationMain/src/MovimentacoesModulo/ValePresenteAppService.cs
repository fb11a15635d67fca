/*
 * Application service for ValePresente records scoped to the user's company. It turns DTOs into
 * entities using the company's person record and its Financeiro configuration, and projects
 * entities back with the person referenced by AdquirenteId. It also drives three workflows:
 * efetivation, cancellation and contra-vale creation. Efetivar and AdicionarContraVale first
 * rebuild the voucher's Recebimento parcels from the plans, cost centers, active accounts, cheques
 * and people they reference. Cancelar works on the parcels as they are stored. Parcel changes go
 * through the parcel write repository before the voucher itself is updated.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class ValePresenteAppService : CrudEmpresaAppService<ValePresente, ValePresenteDto>, IValePresenteAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;

        public ValePresenteAppService(IRepositoryRead<ValePresente> repositoryRead,
                                      IRepositoryWrite<ValePresente> repositoryWrite,
                                      IPessoaRepositoryRead pessoaRepositoryRead,
                                      IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                      IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                      IRepositoryTreeRead<CentroCusto> planoCustoRepositoryRead,
                                      IRepositoryRead<Conta> contaRepositoryRead,
                                      IRepositoryRead<Cheque> chequeRepositoryRead,
                                      IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite,
                                      IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead)
            : base(repositoryRead, repositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = planoCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
        }


        /// <summary>
        /// Both lookups use usuarioIdentity.IdEmpresa. The person lookup parses it with
        /// HelperObjectId.TryParseReferencia, while the configuration read takes the raw string.
        /// The DTO's own Morfar then receives the company DTO, the user name and only the
        /// Financeiro section of the configuration.
        /// </summary>
        protected override ValePresente Morfar(ValePresenteDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var empresaDto = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).ProjectedAsDto();
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            return dto.Morfar(empresaDto, usuarioIdentity.NomeUsuario, configuracao.Financeiro);
        }

        protected override ValePresenteDto Projetar(ValePresente internacao)
        {
            // Loads the AdquirenteId person so the projected DTO carries that person alongside the
            // voucher data.
            var pessoa = _pessoaRepositoryRead.GetById(internacao.AdquirenteId);
            return internacao.ProjectedAsDto(pessoa);
        }

        protected override IEnumerable<ValePresenteDto> Projetar(IEnumerable<ValePresente> lista)
        {
            // Uses one GetIn query for the AdquirenteId of every voucher instead of one lookup per
            // voucher. The ids are passed without removing duplicates.
            var pessoas = _pessoaRepositoryRead.GetIn(pessoa => pessoa.Id, lista.Select(vale => vale.AdquirenteId));
            return lista.ProjectedAsCollectionDto(pessoas);

        }

        /// <summary>
        /// Returns a fresh DTO prefilled by PreencherDto with the company's default plano conta,
        /// centro custo and the active accounts.
        /// </summary>
        public async Task<ValePresenteDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await PreencherDto(new ValePresenteDto(), usuarioIdentity.IdEmpresa);
        }
        
        /// <summary>
        /// Same filling as ObterDto, but on the caller's DTO, so any CentroCusto, PlanoConta and
        /// Contas it already held are overwritten.
        /// </summary>
        public async Task<ValePresenteDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, ValePresenteDto dto)
        {
            return await PreencherDto(dto, usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Order matters here. PreencherRecebimento must run first so the parcels hold loaded
        /// entities before the voucher is efetivated and its à-vista parcels are settled. The
        /// parcels are then added to the parcel repository, and only after that is the voucher
        /// updated.
        /// </summary>
        public async Task<ValePresenteDto> Efetivar(string valePresenteId, string nomeUsuario)
        {

            var valePresente = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(valePresenteId));

            this.PreencherRecebimento(valePresente);

            valePresente.Efetivar(nomeUsuario);

            valePresente.Recebimento.QuitarParcelasAVista(nomeUsuario, false);

            // OfType keeps only ParcelaRecebimento instances. These are added as new parcel
            // records, not updated.
            _parcelaRecebimentoRepositoryWrite.Add(valePresente.Recebimento.Parcelas.OfType<ParcelaRecebimento>());

            await RepositoryWrite.UpdateAsync(valePresente);

            return this.Projetar(valePresente);

        }

        /// <summary>
        /// Collects two sets of references. The cheque references come from every history entry of
        /// every parcel. The person references come from every parcel plus the voucher's
        /// EmpresaReferencia. Plans and cost centers are loaded in full, and accounts only when
        /// Ativo is set.
        /// </summary>
        private void PreencherRecebimento(ValePresente valePresente)
        {
            var referenciasCheques = valePresente.Recebimento.Parcelas.SelectMany(parcela => parcela.Historico.Select(historico => historico.ChequeReferencia));
            var idPessoasAEncontrar = valePresente.Recebimento.Parcelas.Select(parcela => parcela.PessoaReferencia).Union(new[] { valePresente.EmpresaReferencia });

            var planosConta = _planoContaRepositoryRead.GetAll();
            var centrosCusto = _centroCustoRepositoryRead.GetAll();
            var contas = _contaRepositoryRead.GetByFields(conta => conta.Ativo);
            // Materialized once so every parcel's Preencher receives the same list of cheques.
            var cheques = _chequeRepositoryRead.GetIn(x => x.Id, referenciasCheques.Distinct()).ToList();
            var pessoas = _pessoaRepositoryRead.GetIn(pessoa => pessoa.Id, idPessoasAEncontrar.Distinct());

            // Each parcel's Preencher result is collected, and Recebimento.Criar rebuilds the
            // receipt from that list.
            var parcelas = valePresente.Recebimento.Parcelas.Select(p => p.Preencher(pessoas: pessoas, contas: contas, planosConta: planosConta, centrosCusto: centrosCusto, cheques: cheques)).ToList();
            valePresente.Recebimento.Criar(parcelas);
        }

        /// <summary>
        /// After cancelling the voucher, the parcels are read back from the parcel repository by
        /// the ids the voucher holds, rather than taken from the voucher itself. FluentFactory
        /// wraps those stored parcels in a PagamentoRecebimento so CancelarParcelas can run on them
        /// before they are written back with the motivo and user name.
        /// </summary>
        public async Task<ValePresenteDto> Cancelar(string motivo, string valePresenteId, string nomeUsuario)
        {
            var valePresente = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(valePresenteId));

            valePresente.Cancelar(motivo, nomeUsuario);

            var parcelasExistente = _parcelaRecebimentoRepositoryRead.GetIn(parcela => parcela.Id, valePresente.Recebimento.Parcelas.Select(parcela => parcela.Id));

            var pagamentorecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(parcelasExistente).Criar();

            pagamentorecebimento.CancelarParcelas(nomeUsuario, motivo);

            _parcelaRecebimentoRepositoryWrite.Update(pagamentorecebimento.Parcelas.OfType<ParcelaRecebimento>());

            await RepositoryWrite.UpdateAsync(valePresente);

            return this.Projetar(valePresente);
        }

        /// <summary>
        /// Runs the synchronous repository calls inside Task.Factory.StartNew and awaits the
        /// result. The returned DTO is the same instance that was passed in, now mutated.
        /// </summary>
        private async Task<ValePresenteDto> PreencherDto(ValePresenteDto dto, string idEmpresa)
        {
            var task = await Task.Factory.StartNew(() =>
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // The defaults are the configuration's exit (Saida) plano conta and centro custo,
                // resolved by their unique code through GetByCodigoUnico.
                var planoContaReferencia = configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia;
                var centroCustoReferencia = configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia;

                var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(planoContaReferencia);
                var centroCustoConta = _centroCustoRepositoryRead.GetByCodigoUnico(centroCustoReferencia);
                var contas = _contaRepositoryRead.GetByFields(conta => conta.Ativo);

                dto.CentroCusto = centroCustoConta.ProjectedAsDto();
                dto.PlanoConta = planoConta.ProjectedAsDto();
                dto.Contas = contas.ProjectedAsCollectionDto();

                return dto;
            });

            return task;
        }

        /// <summary>
        /// Builds a new voucher from a stored one. The stored voucher is loaded and its receipt
        /// filled, then it is projected with the Adquirente taken from the incoming DTO. That
        /// projection becomes the template for the new voucher, which keeps the original's data
        /// apart from the fields overridden below.
        /// </summary>
        public ValePresenteDto AdicionarContraVale(ValePresenteDto vale, IUsuarioIdentity usuarioIdentity)
        {
            var valePresente = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(vale.Id));

            this.PreencherRecebimento(valePresente);

            var entidadeProjetada = valePresente.ProjectedAsDto(vale.Adquirente.Morfar(alterarReferenciaPorId: false));

            // Id and Documento are cleared so the new voucher does not reuse the original's
            // identity or document. Valor comes from the incoming DTO, Ativo starts false, and
            // ValeOrigem records the incoming DTO's Documento.
            entidadeProjetada.Id = string.Empty;
            entidadeProjetada.Documento = string.Empty;
            entidadeProjetada.NomeUsuario = usuarioIdentity.NomeUsuario;
            entidadeProjetada.Valor = vale.Valor;
            entidadeProjetada.Ativo = false;
            entidadeProjetada.ValeOrigem = vale.Documento;

            var valePresenteNovo = this.Morfar(entidadeProjetada, usuarioIdentity);

            // Links the original voucher to the new one through the Documento that Morfar
            // produced, then saves the original.
            valePresente.ContraValeCriado = valePresenteNovo.Documento;

            RepositoryWrite.Update(valePresente);

            // The new voucher copies the efetivation date/time and user name from the incoming DTO
            // instead of being efetivated anew.
            valePresenteNovo.SetarEfetivacao(ValePresenteEfetivacao.Criar().ComDataHora(vale.Efetivacao.DataHora).ComNomeUsuario(vale.Efetivacao.NomUsuario));

            RepositoryWrite.AddAsync(valePresenteNovo);

            // The returned DTO is projected from the new entity, again with the Adquirente from
            // the incoming DTO.
            return valePresenteNovo.ProjectedAsDto(vale.Adquirente.Morfar(alterarReferenciaPorId: false));
        }
    }
}
