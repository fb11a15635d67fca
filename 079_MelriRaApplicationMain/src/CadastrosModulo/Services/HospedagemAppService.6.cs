/*
 * Builds a service-order sales document from a lodging record, and finds or registers the person
 * behind a lodging tab. GerarDavOsHospedagem creates an empty order through the movement app
 * service and attaches a fixed object, creating it when absent. It merges the passed-in items with
 * the lodging's items from ObterItensHospedagem and adds one receipt for the total, built by
 * ObterDtoCriarRecebimento. The DTO is then turned into a domain movement, numbered from the
 * configured DAV sequence, stored, and projected back. ObterPessoa matches a person by document
 * and otherwise stores a new one built by ObterPessoaAtualizada from the tab data and the
 * company's main address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using Tipos = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<HospedagemDto>
    {
        /// <summary>
        /// Items are later appended by casting Itens to List&lt;ItemDto&gt;, so the DTO returned by
        /// the first AtualizarDto call must carry a List there.
        /// </summary>
        public async Task<MovimentacaoDto> GerarDavOsHospedagem(HospedagemDto hospedagemDto, IEnumerable<ItemDto> itensDto, PessoaDto pessoa, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var davOs = new MovimentacaoDto
            {
                Pessoa = pessoa,
                Empresa = empresa,
                Tipo = TipoMovimentacao.OrdemServico,
                CalculadoPeloSistema = true
            };

            // From here on the returned DTO is filled in, not davOs.
            var novoDav = await _movimentacaoAppService.AtualizarDto(usuarioIdentity, davOs) as MovimentacaoDto;

            // The object is looked up by a hard-coded id. When it is missing, it is created with
            // that same id and the description Hospedagem, so later calls find it instead of
            // adding another.
            var objeto = _objetoRepositoryRead.GetById(HelperObjectId.TryParseReferencia("62b1a6fac1546f1e78ffeaf5"));

            if (HelperObject.IsNull(objeto))
            {
                var objetos = FluentFactory<ObjetoFactory>.Init()
                    .SetarId("62b1a6fac1546f1e78ffeaf5")
                    .SetarDescricao("Hospedagem")
                    .SetarMarca(string.Empty)
                    .SetarModelo(string.Empty)
                    .SetarCampoPersonalizado(new List<ICampoPersonalizado>()).Criar();

                _objetoRepositoryWrite.Add(objetos);
                objeto = objetos;
            }

            var objetoAdd = new MovimentacaoObjetoDto() { Objeto = objeto.ProjectedAsDto() };

            novoDav.Objetos = new List<MovimentacaoObjetoDto>() {objetoAdd};
            // Both values come from static lookup tables, matched by code 1 and code 23.
            novoDav.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1).ProjectedAsDto();
            novoDav.NaturezaOperacao = NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23).ProjectedAsDto();

            // The passed-in items come first, followed by the lodging's stored items.
            var itens = ObterItensHospedagem(hospedagemDto.Id, usuarioIdentity.IdEmpresa);
            ((List<ItemDto>)novoDav.Itens).AddRange(itensDto.Concat(itens));

            // Every item, including those from the lodging, is linked to the single attached
            // object and to the payer pessoa. This replaces the PessoaMovimentacao set in
            // ObterItensHospedagem.
            foreach (var item in novoDav.Itens)
            {
                item.MovimentacaoObjeto = novoDav.Objetos.FirstOrDefault();
                item.PessoaMovimentacao = pessoa;
            }

            // Cancelled items are left out. For example, net totals of 120.50 and 30.25 with the
            // second cancelled give 120.50.
            var totalPagar =
                novoDav.Itens.Where(item => !item.Cancelado).Sum(x => x.TotalLiquido).ArredondarParaDuasCasasDecimais();

            // A single receipt covers the whole total.
            var pagamentoRecebimento = ObterDtoCriarRecebimento(totalPagar, pessoa, usuarioIdentity);

            novoDav.PagamentosRecebimentos = new List<RecebimentoDto>() { pagamentoRecebimento };

            // The number comes from the sequence whose id is the configured DAV sequence
            // reference, parsed as an ObjectId.
            var movimentacao = novoDav.MorfarDocumentoAuxiliarVendaOrdemServico(usuarioIdentity.NomeUsuario, configuracao);
            movimentacao.SetarNumero(
                _sequenciaMovimentacaoRepositoryWrite.Proximo(
                    ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));


            // After the movement is stored, it is projected back and passed through AtualizarDto
            // again, and that result is what the caller receives.
            _movimentacaoRepositoryWrite.Add(movimentacao);
            var resultado = await _movimentacaoAppService.AtualizarDto(usuarioIdentity, movimentacao.ProjectedAsDto());
            return resultado as MovimentacaoDto;
        }

        /// <summary>
        /// Defaults come from the company configuration. The plan of accounts and cost center are
        /// read by unique code, the account by the configured description text, and the payment
        /// species is the first entry in the value-object repository. The account and species are
        /// passed to the client's ObterContaPadraoCliente and ObterEspeciePagamentoPadraoCliente,
        /// which supply the values used. The due date is now and the order is 1; interest and fine
        /// are the configured percentages.
        /// </summary>
        private RecebimentoDto ObterDtoCriarRecebimento(decimal total, PessoaDto pessoa, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia);
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia);
            var conta = _contaRepositoryRead.GetOneBy(x => x.Descricao, ((Tipos.Texto) configuracao.Saida.ContaPadrao).Valor);
            var especiePagamento = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados.FirstOrDefault();
            return new RecebimentoDto()
            {
                Conta = pessoa.Cliente.ObterContaPadraoCliente(_contaRepositoryRead, conta.ProjectedAsDto()),
                EspeciePagamento = pessoa.Cliente.ObterEspeciePagamentoPadraoCliente(especiePagamento.ProjectedAsDto()),
                CentroCusto = centroCusto.ProjectedAsDto(),
                PlanoConta = planoConta.ProjectedAsDto(),
                Valor = total,
                DataVencimento = DateTime.Now,
                Ordem = 1,
                Juro = ((Tipos.Decimal)configuracao.Financeiro.PercentualJuro).Valor,
                Multa = ((Tipos.Decimal)configuracao.Financeiro.PercentualMulta).Valor,
            };
        }

        /// <summary>
        /// A null or empty document returns the person matched by PessoaSpecifications.Consumidor.
        /// Otherwise lookups run in the order CPF, CNPJ, foreign id, and the first match is kept.
        /// </summary>
        public PessoaDto ObterPessoa(ClienteComandaDto clienteComanda, IUsuarioIdentity usuarioIdentity)
        {
            var documento = clienteComanda.PessoaDocumento ?? string.Empty;

            if (string.IsNullOrEmpty(documento))
                return _pessoaRepositoryRead.FindOne(PessoaSpecifications.Consumidor()).ProjectedAsDto();

            var pessoa =  _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCpf(documento));

            if (HelperObject.IsNull(pessoa))
            {
                pessoa =  _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCnpj(documento));
            }

            if (HelperObject.IsNull(pessoa))
            {
                pessoa =  _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorIdEstrangeiro(documento));
            }

            // The fallback person is built before the null check, so the company lookup in
            // SetarEndereco runs even when a match exists. The fallback is stored only when no
            // person was found.
            var pessoaDefault = ObterPessoaAtualizada(usuarioIdentity.IdEmpresa, clienteComanda);

            if (HelperObject.IsNull(pessoa))
            {
                _pessoaRepositoryWrite.Add(pessoaDefault);
                return pessoaDefault.ProjectedAsDto();
            }

            return pessoa.ProjectedAsDto();
            
        }

        /// <summary>
        /// A document containing a slash is treated as a company: the name is repeated as the
        /// fantasy name here, and SetarDocumento puts the document in CNPJ. The new person gets
        /// classification 6, an observation about the lodging, a wallet with the company's main
        /// address and an empty client record.
        /// </summary>
        private Pessoa ObterPessoaAtualizada(string idEmpresa, ClienteComandaDto clienteComanda)
        {
            var pessoaFactory = FluentFactory<PessoaFactory>.Init()
                .SetarClassificacao(6)
                .SetarNome($"{clienteComanda.PessoaNome}")
                .SetarNomeFantasia(clienteComanda.PessoaDocumento.Contains("/") ? $"{clienteComanda.PessoaNome}" : null)
                .SetarObservacao("Cadastro realizado através de hospedagem");

            SetarDocumento(pessoaFactory, clienteComanda);

            var carteiraFactory = FluentFactory<CarteiraFactory>.Init();
 
            SetarEndereco(idEmpresa, carteiraFactory);

            pessoaFactory
                .SetarCarteira(carteiraFactory.Criar())
                .SetarCliente(FluentFactory<ClienteFactory>.Init().Criar());
            return pessoaFactory.Criar();
        }

        /// <summary>
        /// CPF and CNPJ exclude each other through the slash test. For example, 12.345.678/0001-90
        /// goes to CNPJ and 123.456.789-00 goes to CPF. When TipoPessoa equals Estrangeira, the
        /// document is also copied into the foreign id.
        /// </summary>
        private void SetarDocumento(PessoaFactory pessoaFactory, ClienteComandaDto clienteComanda)
        {
            pessoaFactory
                .SetarCNPJ(clienteComanda.PessoaDocumento.Contains("/") ? clienteComanda.PessoaDocumento : null)
                .SetarCPF(!clienteComanda.PessoaDocumento.Contains("/") ? clienteComanda.PessoaDocumento : null)
                .SetarIdEstrangeiro(clienteComanda.TipoPessoa.Equals("Estrangeira") ? clienteComanda.PessoaDocumento : null);
        }

        /// <summary>
        /// The company person is read by id, and its main address is copied into the wallet, so a
        /// person created here gets the company's address.
        /// </summary>
        private void SetarEndereco(string idEmpresa, CarteiraFactory carteiraFactory)
        {
            var hospedagemService =  _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));
            carteiraFactory.SetarEnderecoPrincipal(hospedagemService.Carteira.EnderecoPrincipal);
        }

        /// <summary>
        /// Item DTOs are projected from the lodging's stored items. Each is stamped with the
        /// company, the person of the first guest, and operation and presence indicators with code
        /// 1.
        /// </summary>
        public IEnumerable<ItemDto> ObterItensHospedagem(string hospedagemReferencia, string empresaReferencia)
        {
            var hospedagem =  _hospedagemRepositoryRead.GetById(HelperObjectId.TryParseReferencia(hospedagemReferencia));
            var empresa =  _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(empresaReferencia));
            var cliente =  _pessoaRepositoryRead.GetById(
                HelperObjectId.TryParseReferencia(hospedagem.Hospedes.FirstOrDefault().PessoaReferencia));

            var itens = hospedagem.Itens.ProjectedAsCollectionDto();

            foreach (var item in itens)
            {
                item.EmpresaMovimentacao = empresa.ProjectedAsDto();
                item.PessoaMovimentacao = cliente.ProjectedAsDto();
                item.IndicadorOperacaoMovimentacao = IndicadoresOperacaoConsumidorFinal
                    .Dados
                    .FirstOrDefault(x => x.Codigo == 1)
                    .ProjectedAsDto();

                item.IndicadorPresencaCompradorMovimentacao = IndicadoresPresencaComprador
                    .Dados
                    .FirstOrDefault(x => x.Codigo == 1)
                    .ProjectedAsDto();
            }

            return itens;
        }

        /// <summary>
        /// Saving is delegated to SalvarHospedagem, with null as its third argument.
        /// </summary>
        public async Task<HospedagemDto> AtualizarHospedagem(HospedagemDto hospedagemDto, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = await SalvarHospedagem(hospedagemDto, usuarioIdentity, null);
            return resultado;
        }

    }
}
